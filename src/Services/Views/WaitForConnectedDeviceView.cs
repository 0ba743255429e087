/*
 * Neutral page asking for a device to be connected. It has one right-hand button, labelled from a
 * shortcut resource and bound to DeviceConnectedCommand.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class WaitForConnectedDeviceView : WizardPageBaseView
    {
        #region Constructors

        public WaitForConnectedDeviceView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get 
            {
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Neutral, WorkflowStrings.WaitForConnectedDeviceView_ConnectADevice, Visibility.Hidden);

                // The final false is passed to GetRightButtonTemplateView unchanged. The view
                // model and control are rebuilt on each read.
                return GetRightButtonTemplateView(viewModel, WorkflowStrings.WaitForConnectedDeviceView_OK_Shortcut, viewModel.DeviceConnectedCommand, false);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
