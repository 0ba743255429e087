/*
 * Progress page that shows neutral feedback with the localized schedule text, with cancel and
 * finish hidden and file location shown.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    class RunSchedulerView : WizardPageBaseView
    {
        public RunSchedulerView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // No command is handed to GetTemplateView, and a new view model is built on every
                // read.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Neutral, WorkflowStrings.RunSchedulerView_ExecuteSchedule, Visibility.Visible);
                return GetTemplateView(viewModel);
            }
        }

        internal override bool CancelBatchVisible { get { return false; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return true; } }
    }
}
