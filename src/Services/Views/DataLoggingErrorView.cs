/*
 * Wizard error page that shows the stored GUI message and lets the user retry or skip, with cancel
 * hidden and file location shown.
 */
using MultiOneWorkflowGUI.Resources;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using MultiOneWorkflowCore;

namespace MultiOneWorkflowGUI.Services.Views
{
    class DataLoggingErrorView : WizardPageBaseView
    {
        public DataLoggingErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Collapsed);
                // Both commands come from the same view model instance, which is recreated on
                // every read of UserControl.
                return GetErrorTemplateViewWithRetrySkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return false; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return true; } }
    }
}
