/*
 * Wizard page that builds the specific label data form, with cancel and file location shown and
 * the finish button and progress bar hidden.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Resources;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class AddSpecificLabelDataView : WizardPageBaseView
    {
        public AddSpecificLabelDataView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {                
                // Each read of UserControl creates a new view model and control, so nothing
                // entered on an earlier instance carries over.
                var viewModel = new SpecificLabelDataViewModel(Storage);
                return GetSpecificLabelDataView(viewModel, viewModel.OkCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return true; } }
        internal override bool ProgressBarVisible { get { return false; } }
    }
}
