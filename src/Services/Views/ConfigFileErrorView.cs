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
    class ConfigFileErrorView : WizardPageBaseView
    {
        public ConfigFileErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // The stored GUI message is shown when set. Only when it is null does the page
                // fall back to the localized default prefixed with an error number, so an empty
                // message is shown as it is.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage ?? Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.ConfigFileErrorView_InvalidConfigFileLoaded), Visibility.Collapsed);
                return GetErrorTemplateViewWithExit(viewModel, viewModel.ExitCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return false; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return false; } }
        internal override bool ProgressBarVisible { get { return false; } }
    }
}
