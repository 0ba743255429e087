/*
 * Progress page shown while feature data is being written. Each read of UserControl builds a
 * neutral-feedback view model with the writing message and puts it in the plain template, which
 * has no buttons. File location is shown and both batch buttons are hidden.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using Languages.Resources;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class WriteFeatureDataView : WizardPageBaseView
    {
        public WriteFeatureDataView(WorkflowStorage storage) : base(storage) { }

        internal override UserControl UserControl
        {
            get
            {
                GenericViewModel viewModel = GetViewModel();
                // The plain template has no buttons, so the page only shows status and offers no
                // user action.
                return GetTemplateView(viewModel);
            }
        }

        internal override bool CancelBatchVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Unlike the batch buttons, the file location stays shown during writing.
        /// </summary>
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
            return new GenericViewModel(Storage, ViewFeedbackType.Neutral, WorkflowStrings.WriteFeatureDataView_Writing, Visibility.Visible);
        }
    }
}
