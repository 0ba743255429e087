/*
 * Wizard error page that offers only an exit command, with every batch control and the progress
 * bar hidden.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    class DatabaseErrorView : WizardPageBaseView
    {
        public DatabaseErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // The text is always the localized database string prefixed with an error number,
                // and Storage.GuiMessage is not used here.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.DatabaseErrorView_DatabaseError), Visibility.Collapsed);
                return GetErrorTemplateViewWithExit(viewModel, viewModel.ExitCommand);
            }
        }

        /// <summary>
        /// With cancel, finish and file location all hidden, exit is the only command on the page.
        /// </summary>
        internal override bool CancelBatchVisible { get { return false; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return false; } }
        internal override bool ProgressBarVisible { get { return false; } }
    }
}
