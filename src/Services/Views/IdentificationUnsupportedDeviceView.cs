/*
 * Error page for an unsupported device found during identification. It shows Storage.GuiMessage
 * with a Retry button.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class IdentificationUnsupportedDeviceView : WizardPageBaseView
    {
        #region Constructors

        public IdentificationUnsupportedDeviceView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // It is built the same way as the page for no devices found. Only the content of
                // GuiMessage at read time tells the two apart.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Hidden);

                return GetErrorTemplateViewWithRetry(viewModel, viewModel.RetryCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
