/*
 * Wizard page that asks for the batch size through a single input field prefilled with "1" and
 * confirmed by the OK command.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Resources;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    class EnterBatchSizeView : WizardPageBaseView
    {
        public EnterBatchSizeView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // The field starts with the text "1", and how that text is turned into a size is
                // left to the view model.
                var inputField = new InputField(WorkflowStrings.EnterBatchSizeView_EnterBatchSize, "1");
                // Neutral feedback with an empty message; each read creates a new view model and a
                // new field.
                var viewModel = new EnterBatchSizeViewModel(Storage, ViewFeedbackType.Neutral, string.Empty);
                return GetInputFieldTemplateView(viewModel, inputField, viewModel.OkCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return true; } }
        internal override bool ProgressBarVisible { get { return false; } }
    }
}
