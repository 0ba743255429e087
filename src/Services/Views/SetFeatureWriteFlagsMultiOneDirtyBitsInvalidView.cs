using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;

using Languages;

namespace MultiOneWorkflowGUI.Services.Views
{
    /// <summary>
    /// Error page for write-flag dirty bits that are not valid. Skip is the only action.
    /// </summary>
    internal class SetFeatureWriteFlagsMultiOneDirtyBitsInvalidView : WizardPageBaseView
    {
        #region Constructors

        public SetFeatureWriteFlagsMultiOneDirtyBitsInvalidView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // The text comes from Storage.GuiMessage.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage);

                //The view does not have the possibility to continue the set write flag operation on the same device. It goes on with the next device.
                return GetErrorTemplateViewWithSkip(viewModel, viewModel.SkipCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
