/*
 * Wizard error page that shows the stored GUI message and offers a retry, with cancel shown and
 * finish and file location hidden.
 */
using System.Windows;
using System.Windows.Controls;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;

namespace MultiOneWorkflowGUI.Services.Views
{
    class DeviceComparisonErrorView : WizardPageBaseView
    {
        public DeviceComparisonErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // Recreated on each read, so the message reflects Storage.GuiMessage at the moment
                // the page is fetched.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Visible);
                return GetErrorTemplateViewWithRetry(viewModel, viewModel.RetryCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } } 
        internal override bool FileLocationVisible { get { return false; } } 
    }
}
