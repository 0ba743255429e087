/*
 * Wizard error page that shows the stored GUI message and offers a retry, with cancel and file
 * location shown.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class SchedulerErrorView : WizardPageBaseView
    {
        public SchedulerErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // Built anew on each read, so the message is taken from Storage.GuiMessage at that
                // moment.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Visible);
                return GetErrorTemplateViewWithRetry(viewModel, viewModel.RetryCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return true; } }
    }
}
