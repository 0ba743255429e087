/*
 * Error page for a failed verification. It shows the message prefixed with an error number and
 * offers Retry and Skip.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;
using Languages;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class VerifyErrorView : WizardPageBaseView
    {
        #region Constructors

        public VerifyErrorView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // A new negative view model is built on each read, and both button commands are
                // taken from it.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.VerifyErrorView_VerificationFailed));

                return GetErrorTemplateViewWithRetrySkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
