/*
 * Wizard error page that shows the stored GUI message without handing any command to the template.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Resources;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    class ProjectFileErrorView : WizardPageBaseView
    {
        public ProjectFileErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Collapsed);
                // Only the view model goes to GetErrorTemplateView, while cancel and file location
                // stay visible beside it.
                return GetErrorTemplateView(viewModel);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return true; } }
        /// <summary>
        /// Also hides the features-written display, which no other page here overrides.
        /// </summary>
        internal override bool FeaturesWrittenVisible { get { return false; } }
    }
}
