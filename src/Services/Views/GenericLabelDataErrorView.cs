/*
 * Wizard error page for label data that shows the stored GUI message with retry and skip, with
 * cancel and file location shown.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

namespace MultiOneWorkflowGUI.Services.Views
{
    class GenericLabelDataErrorView : WizardPageBaseView
    {
        public GenericLabelDataErrorView(WorkflowStorage storage)
            : base(storage)
        {
        }

        internal override UserControl UserControl
        {
            get
            {
                // A new view model is created on each read of UserControl.
                var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, Storage.GuiMessage, Visibility.Collapsed);             
                return GetErrorTemplateViewWithRetrySkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
            }
        }

        internal override bool CancelBatchVisible { get { return true; } }
        internal override bool FinishBatchVisible { get { return false; } }
        internal override bool FileLocationVisible { get { return true; } }
        /// <summary>
        /// Evaluated on each read: the progress bar is shown only in Download configuration mode
        /// and hidden in every other mode.
        /// </summary>
        internal override bool ProgressBarVisible { get { return Storage.ConfigurationMode == DeviceConfigurationMode.Download; } }
    }
}
