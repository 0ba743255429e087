/*
 * Error page for the case where multiple devices are found during identification. It shows a
 * message prefixed with an error number and a Retry button bound to RetryCommand.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class IdentificationErrorMultipleDevicesView : WizardPageBaseView
    {
        #region Constructors

        public IdentificationErrorMultipleDevicesView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // Visibility.Hidden is passed along with the message. The view model and control
                // are rebuilt on each read.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.IdentificationErrorMultipleDevicesView_MultipleDevicesConnected), Visibility.Hidden);

                return GetErrorTemplateViewWithRetry(viewModel, viewModel.RetryCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
