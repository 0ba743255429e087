/*
 * Positive page with no button that waits for the finished device to be removed. It is built with
 * the success template and no command.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class DoneAndWaitForDeviceLeaveView : WizardPageBaseView
    {
        #region Constructors

        internal DoneAndWaitForDeviceLeaveView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // Visibility.Hidden is passed as the fourth view-model argument, which the OK page
                // omits. No command is handed to GetSuccessTemplateView.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Positive, WorkflowStrings.DoneAndWaitForDeviceLeaveView_WaitForDeviceLeave, Visibility.Hidden);

                return GetSuccessTemplateView(viewModel, WorkflowStrings.DoneAndWaitForDeviceLeaveView_WaitForDeviceLeave);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
