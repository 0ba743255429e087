/*
 * Progress page that shows neutral feedback with the localized reading text, with cancel and
 * finish hidden and file location shown.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    class ReadFeatureDataView : WizardPageBaseView
    {
        public ReadFeatureDataView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // Only the view model reaches GetTemplateView, so no command is wired to this
                // page.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Neutral, WorkflowStrings.ReadFeatureDataView_Reading, Visibility.Visible);
                return GetTemplateView(viewModel);
            }
        }

        internal override bool CancelBatchVisible { get { return false; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return true; } }
    }
}
