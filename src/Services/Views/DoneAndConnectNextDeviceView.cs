/*
 * Success page shown once a device is done. It displays a positive message and an OK button bound
 * to the view model's OkCommand, and reports cancel as visible and finish as hidden.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class DoneAndConnectNextDeviceView : WizardPageBaseView
    {
        #region Constructors

        public DoneAndConnectNextDeviceView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // The same resource string goes to the view model here and to the template below,
                // so both receive the same text. Change the two together.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Positive, WorkflowStrings.DoneAndConnectNextDeviceView_DoneAndConnectNextDevice);

                return GetSuccessTemplateViewWithOk(viewModel, WorkflowStrings.DoneAndConnectNextDeviceView_DoneAndConnectNextDevice, viewModel.OkCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
