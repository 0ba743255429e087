/*
 * Neutral page shown while a device is being identified. It uses the plain template with no
 * command.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class IdentifyingDeviceView : WizardPageBaseView
    {
        #region Constructors

        public IdentifyingDeviceView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // No command is handed to GetTemplateView. The view model receives
                // Visibility.Hidden as its fourth argument.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Neutral, WorkflowStrings.IdentifyingDeviceView_Identifying, Visibility.Hidden);

                return GetTemplateView(viewModel);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
