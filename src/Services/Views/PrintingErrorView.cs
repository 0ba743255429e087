/*
 * Wizard error page that shows the stored GUI message and offers retry or skip, with cancel shown
 * and file location hidden.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Resources;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class PrintingErrorView : WizardPageBaseView
    {
        public PrintingErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Visible);
                // Retry and skip both bind to the same freshly created view model, which is
                // rebuilt on each read.
                return GetErrorTemplateViewWithRetrySkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return false; } }
    }
}
