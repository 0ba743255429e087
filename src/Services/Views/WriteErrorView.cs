/*
 * Wizard page shown when writing to a device fails. It builds a negative-feedback view model with
 * an error-numbered message and shows it in the error template with Retry on the left and Skip on
 * the right, both taken from the view model. Cancel-batch and file location stay visible,
 * finish-batch is hidden, and the features-written and progress-bar defaults from the base are
 * kept.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using Languages;
using Languages.Resources;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class WriteErrorView : WizardPageBaseView
    {
        public WriteErrorView(WorkflowStorage storage) : base(storage) { }

        internal override UserControl UserControl
        {
            get
            {
                // A new view model and view are built on every read, so retry and skip bind to
                // commands of the model shown.
                GenericViewModel viewModel = GetViewModel();
                return GetErrorTemplateViewWithRetrySkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
            }
        }

        /// <summary>
        /// Cancelling the batch stays available, unlike the system-error page, so the user can stop
        /// instead of retrying or skipping.
        /// </summary>
        internal override bool CancelBatchVisible
        {
            get { return true; }
        }

        internal override bool FileLocationVisible
        {
            get { return true; }
        }

        internal override bool FinishBatchVisible
        {
            get { return false; }
        }

        private GenericViewModel GetViewModel()
        {
            return new GenericViewModel(
                Storage, 
                ViewFeedbackType.Negative, 
                Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WriteErrorView_WriteFailed), 
                Visibility.Visible);
        }
    }
}
