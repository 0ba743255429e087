/*
 * Error page for a failed unique device-ID check. It shows Storage.GuiMessage with a Retry button
 * and reports the file location as hidden.
 */
using System.Windows.Controls;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class UniqueDeviceIdCheckErrorView : WizardPageBaseView
    {
        #region Constructors

        public UniqueDeviceIdCheckErrorView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // The three-argument overload is used here, without the Visibility argument that
                // the identification error pages pass.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage);

                return GetErrorTemplateViewWithRetry(viewModel, viewModel.RetryCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FinishBatchVisible => false;
        internal override bool FileLocationVisible => false;
        #endregion
    }
}
