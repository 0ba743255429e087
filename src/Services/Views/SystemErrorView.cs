/*
 * Wizard page shown for a system error: it offers only an Exit button and hides the cancel-batch,
 * finish-batch, file-location, features-written and progress-bar parts. Reading UserControl builds
 * a new negative-feedback view model and a new error template on every access.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using Languages;
using Languages.Resources;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class SystemErrorView : WizardPageBaseView
    {
        public SystemErrorView(WorkflowStorage storage) : base(storage) { }

        internal override UserControl UserControl
        {
            get
            {
                // The same view model supplies both the page's data context and the exit command
                // bound to the button.
                GenericViewModel viewModel = GetViewModel();
                return GetErrorTemplateViewWithExit(viewModel, viewModel.ExitCommand);
            }
        }

        internal override bool CancelBatchVisible
        {
            get { return false; }
        }

        internal override bool FileLocationVisible
        {
            get { return false; }
        }

        internal override bool FeaturesWrittenVisible { get { return false; } }

        internal override bool FinishBatchVisible
        {
            get { return false; }
        }

        internal override bool ProgressBarVisible { get { return false; } }

        private GenericViewModel GetViewModel()
        {
            // The message text gets an error number in front, and the last argument passes
            // Collapsed where the write-error page passes Visible.
            return new GenericViewModel(
                Storage,
                ViewFeedbackType.Negative,
                Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.SystemErrorView_SystemError),
                Visibility.Collapsed);
        }
    }
}
