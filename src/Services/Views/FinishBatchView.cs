/*
 * Closing page of a batch: a positive message through the success template with no command. It is
 * the only page here whose FinishBatchVisible is true.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class FinishBatchView : WizardPageBaseView
    {
        #region Constructors

        public FinishBatchView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Overrride WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Positive, WorkflowStrings.FinishBatchView_FinishBatch);

                return GetSuccessTemplateView(viewModel, WorkflowStrings.FinishBatchView_FinishBatch);
            }
        }

        /// <summary>
        /// Cancel is reported hidden and finish visible, the reverse of every other page here that
        /// sets these flags.
        /// </summary>
        internal override bool CancelBatchVisible => false;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => true;
        #endregion
    }
}
