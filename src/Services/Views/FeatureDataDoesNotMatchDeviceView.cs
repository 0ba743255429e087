/*
 * Error page for feature data that does not match the device. It offers Retry and Skip through the
 * view model's RetryCommand and SkipCommand.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;
using Languages;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class FeatureDataDoesNotMatchDeviceView : WizardPageBaseView
    {
        #region Constructors

        public FeatureDataDoesNotMatchDeviceView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // PrefixWithErrorNumber wraps the resource text before it reaches the view model.
                // A new view model and control are created on each read.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.FeatureDataDoesNotMatchDeviceView_FeatureDataDoesNotMatchDevice));
                
                return GetErrorTemplateViewWithRetrySkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
