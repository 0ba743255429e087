/*
 * Wizard error page that offers only an exit command and hides cancel, finish, file location and
 * the progress bar.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    class PolicyErrorView : WizardPageBaseView
    {
        public PolicyErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // Always the localized policy string prefixed with an error number; the stored GUI
                // message is not used.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.PolicyErrorView_PolicyError), Visibility.Collapsed);
                return GetErrorTemplateViewWithExit(viewModel, viewModel.ExitCommand);
            }
        }

        /// <summary>
        /// With all batch controls hidden, exit is the only way off this page.
        /// </summary>
        internal override bool CancelBatchVisible { get { return false; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return false; } }
        internal override bool ProgressBarVisible { get { return false; } }
    }
}
