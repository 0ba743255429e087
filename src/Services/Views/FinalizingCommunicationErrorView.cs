/*
 * Error page for a failed finalisation of communication. It shows the message prefixed with an
 * error number and offers Retry and Skip.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;

using Languages;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class FinalizingCommunicationErrorView : WizardPageBaseView
    {
        #region Constructors

        public FinalizingCommunicationErrorView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // Each read builds a new negative view model. RetryCommand and SkipCommand come
                // from that same instance, so the buttons act on the view model behind this
                // control.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.FinalizingCommunicationErrorView_FinalizeCommunicationFailed));

                return  GetErrorTemplateViewWithRetrySkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
