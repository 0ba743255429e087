/*
 * Wizard error page that shows the stored GUI message, with cancel and file location shown and
 * finish hidden.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class ConnectionErrorView : WizardPageBaseView
    {
        public ConnectionErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // Only the view model is handed to the template, with no retry, skip or exit
                // command, and a new one is built on each read.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Collapsed);
                return GetErrorTemplateView(viewModel);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return true; } }
    }
}
