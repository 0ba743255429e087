/*
 * Page for an identification collision on a short address. It uses the warning template with a
 * Proceed button bound to ProceedCommand.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class IdentificationCollisionOnShortAddressView : WizardPageBaseView
    {
        #region Constructors

        public IdentificationCollisionOnShortAddressView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // The view model gets the text with its error-number prefix and a Negative
                // feedback type. The warning template gets the raw resource string, so keep both
                // in step if the message changes.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.IdentificationCollisionOnShortAddressView_CollisionNotification), Visibility.Hidden);

                return GetWarningTemplateViewWithProceed(viewModel, WorkflowStrings.IdentificationCollisionOnShortAddressView_CollisionNotification, viewModel.ProceedCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
