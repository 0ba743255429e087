/*
 * Error page for a traceability failure. It shows Storage.GuiMessage with Retry and Skip buttons
 * bound to the view model's commands.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class TraceabilityErrorView : WizardPageBaseView
    {
        #region Constructors

        public TraceabilityErrorView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // PrefixWithErrorNumber is not applied here, so the stored message is shown as it
                // stands.
                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Hidden);

                return GetErrorTemplateViewWithRetrySkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
