/*
 * Neutral page shown while feature data is being verified, built with the plain template and no
 * command buttons.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class VerifyFeatureDataView : WizardPageBaseView
    {
        #region Constructors

        public VerifyFeatureDataView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Neutral, WorkflowStrings.VerifyFeatureDataView_Verifying);

                return GetTemplateView(viewModel);
            }
        }

        /// <summary>
        /// Cancel is reported false during this step, unlike the identifying and waiting pages,
        /// which report it true.
        /// </summary>
        internal override bool CancelBatchVisible => false;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
