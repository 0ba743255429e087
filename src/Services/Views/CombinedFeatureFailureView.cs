/*
 * Wizard error page for a failure whose message comes from the caller instead of storage, offering
 * a retry with cancel and file location shown.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class CombinedFeatureFailureView : WizardPageBaseView
    {
        /// <summary>
        /// Fixed at construction, so later changes to Storage.GuiMessage do not affect this page.
        /// </summary>
        private readonly string _errorMessage;

        public CombinedFeatureFailureView(WorkflowStorage storage, string errorMessage)
            : base(storage)
        {
            _errorMessage = errorMessage;
        }

        internal override UserControl UserControl
        {
            get
            {
                // Each read builds a fresh view model from the same saved message.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, _errorMessage, Visibility.Visible);
                return GetErrorTemplateViewWithRetry(viewModel, viewModel.RetryCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FileLocationVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } }
    }
}
