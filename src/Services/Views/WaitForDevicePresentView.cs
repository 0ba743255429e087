/*
 * Neutral page for waiting until a device is present. It is built with the plain template and no
 * buttons.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class WaitForDevicePresentView : WizardPageBaseView
    {
        #region Constructors

        internal WaitForDevicePresentView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // Visibility.Hidden is passed to the view model, and each read of the property
                // creates a new control.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Neutral, WorkflowStrings.WaitForDevicePresentView_WaitForDevicePresent, Visibility.Hidden);

                return GetTemplateView(viewModel);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
