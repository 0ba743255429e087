/*
 * Error page for a device-information mismatch. It shows a negative message, prefixed with an
 * error number, and a Retry button bound to the view model's RetryCommand.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;

using Languages;


namespace MultiOneWorkflowGUI.Services.Views
{
    internal class DeviceInfoMismatchErrorView : WizardPageBaseView
    {
        #region Constructors

        public DeviceInfoMismatchErrorView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // Each read of the property builds a new view model and control, so no state
                // carries over between two displays of this page.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.DeviceInfoMismatchErrorView_DeviceInfoMismatchError));

                return GetErrorTemplateViewWithRetry(viewModel, viewModel.RetryCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
