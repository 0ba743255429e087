/*
 * Error page that shows Storage.GuiMessage with an Exit button bound to ExitCommand instead of
 * Retry or Skip.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class FileErrorView : WizardPageBaseView
    {
        #region Constructors

        public FileErrorView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // The text is whatever GuiMessage holds at the moment this property is read.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Hidden);

                return GetErrorTemplateViewWithExit(viewModel, viewModel.ExitCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;

        /// <summary>
        /// This is the only page among these views that overrides FeaturesWrittenVisible.
        /// </summary>
        internal override bool FeaturesWrittenVisible => false;
        #endregion
    }
}
