/*
 * Wizard error page that shows the stored GUI message with only an exit command.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class PrinterModuleErrorView : WizardPageBaseView
    {
        public PrinterModuleErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // Unlike the fixed-text exit pages, the message here comes from
                // Storage.GuiMessage, read when the control is built.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Collapsed);
                return GetErrorTemplateViewWithExit(viewModel, viewModel.ExitCommand);
            }
        }

        /// <summary>
        /// All batch controls and the progress bar are hidden, so the exit command is the only
        /// action offered.
        /// </summary>
        internal override bool CancelBatchVisible { get { return false; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return false; } }
        internal override bool ProgressBarVisible { get { return false; } }
    }
}
