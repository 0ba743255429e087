/*
 * Wizard error page that shows the stored GUI message and offers a retry, with cancel and file
 * location shown and finish hidden.
 */
using System.Windows;
using System.Windows.Controls;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;

namespace MultiOneWorkflowGUI.Services.Views
{
    class ConvertFeatureDataErrorView : WizardPageBaseView
    {
        public ConvertFeatureDataErrorView(WorkflowStorage storage) : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // Built anew on each read, so the retry command belongs to that read's view model.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Collapsed);
                return GetErrorTemplateViewWithRetry(viewModel, viewModel.RetryCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FileLocationVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } }
    }
}
