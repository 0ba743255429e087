/*
 * Neutral page shown while addresses are reset. It uses the plain template with no command.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class IdentificationResettingAddressesView : WizardPageBaseView
    {
        #region Constructors

        public IdentificationResettingAddressesView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Neutral, WorkflowStrings.IdentificationResettingAddressesView_ResettingAddresses, Visibility.Hidden);

                return GetTemplateView(viewModel);
            }
        }

        internal override bool CancelBatchVisible => true;

        /// <summary>
        /// It reports the file location as hidden. It is the only page among these views that also
        /// overrides ProgressBarVisible, setting it to false.
        /// </summary>
        internal override bool FileLocationVisible => false;

        internal override bool FinishBatchVisible => false;
        internal override bool ProgressBarVisible => false;
        #endregion
    }
}
