/*
 * Base for every wizard page: it holds the shared workflow storage, declares which panel parts a
 * page shows, and offers helpers that turn a view model and commands into a ready template view.
 * Subclasses supply UserControl and the abstract visibility flags and call one helper per build.
 * Every helper drives the same per-instance builder in order: create first, then add parts, then
 * take the finished view. So each helper returns a new view, and calls on one page instance must
 * not overlap.
 */
using System.Windows.Controls;
using System.Windows.Input;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Services.ViewBuilders;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal abstract class WizardPageBaseView
    {
        /// <summary>
        /// One builder per page instance, reused by every helper below; each helper starts with
        /// CreateTemplateView so no state carries over between calls.
        /// </summary>
        private readonly TemplateViewBuilder _templateBuilder;
        private readonly AddSpecificLabelDataViewBuilder _addSpecificLabelDataViewBuilder;

        internal WizardPageBaseView(WorkflowStorage storage)
        {
            Storage = storage;
            _templateBuilder = new TemplateViewBuilder();
            _addSpecificLabelDataViewBuilder = new AddSpecificLabelDataViewBuilder(); 
        }

        protected WorkflowStorage Storage { get; }

        internal abstract UserControl UserControl { get; }

        /// <summary>
        /// True only when a scheduler file location is set (not null or empty) and the
        /// communication type is not ZigBeeLan; for example, a set location over ZigBeeLan still
        /// gives false.
        /// </summary>
        internal virtual bool SchedulerFileLocationVisible
        {
            get { return !string.IsNullOrEmpty(Storage.SchedulerFileLocation) && (Storage.CommunicationType != CommLayerInterface.CommType.ZigBeeLan); }
        }

        /// <summary>
        /// Both this flag and ProgressBarVisible default to shown; pages override them to hide
        /// those parts.
        /// </summary>
        internal virtual bool FeaturesWrittenVisible { get { return true; } }

        internal virtual bool ProgressBarVisible { get { return true; }  }

        internal abstract bool CancelBatchVisible { get; }

        internal abstract bool FinishBatchVisible { get; }

        internal abstract bool FileLocationVisible { get; }

        /// <summary>
        /// Plain template with no buttons, icon or input field, used for neutral progress pages.
        /// </summary>
        protected TemplateView GetTemplateView(ViewModel viewModel)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            return _templateBuilder.GetFinishedTemplateView();
        }

        /// <summary>
        /// The open-file button is added visible first, then the selection mode decides: in
        /// SingleFromBarcode mode the button is hidden and the barcode scanner shown instead; in
        /// any other mode it is the reverse.
        /// </summary>
        protected TemplateView GetSingleShotTemplateViewWithCancel(ViewModel viewModel, ICommand openCommand)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddRightButton(Languages.Resources.WorkflowStrings.StartupPage_OpenFile_Shortcut, openCommand);
            TemplateView template = _templateBuilder.GetFinishedTemplateView();
            if (Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.SingleFromBarcode)
            {
                template.BtnRight.Visibility = System.Windows.Visibility.Collapsed;
                template.BarcodeScanner.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                template.BtnRight.Visibility = System.Windows.Visibility.Visible;
                template.BarcodeScanner.Visibility = System.Windows.Visibility.Collapsed;
            }

            return template;
        }

        /// <summary>
        /// The error helpers share one pattern: red-coloured status, icon shown, plus zero, one or
        /// two buttons; they differ only in which labelled commands go on the left and right
        /// buttons.
        /// </summary>
        protected TemplateView GetErrorTemplateViewWithExit(ViewModel viewModel, ICommand exitCommand)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddErrorStatus();
            _templateBuilder.AddRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Exit_Shortcut, exitCommand);
            _templateBuilder.AddIcon();
            return _templateBuilder.GetFinishedTemplateView();
        }

        protected TemplateView GetErrorTemplateViewWithRetry(ViewModel viewModel, ICommand retryCommand)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddErrorStatus();
            _templateBuilder.AddRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Retry_Shortcut, retryCommand);
            _templateBuilder.AddIcon();
            return _templateBuilder.GetFinishedTemplateView();
        }

        protected TemplateView GetErrorTemplateViewWithSkip(ViewModel viewModel, ICommand skipCommand)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddErrorStatus();
            _templateBuilder.AddRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Skip_Shortcut, skipCommand);
            _templateBuilder.AddIcon();
            return _templateBuilder.GetFinishedTemplateView();
        }

        /// <summary>
        /// Retry takes the left button and Skip the right, so both actions are offered side by
        /// side.
        /// </summary>
        protected TemplateView GetErrorTemplateViewWithRetrySkip(ViewModel viewModel, ICommand retryCommand, ICommand skipCommand)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddErrorStatus();
            _templateBuilder.AddLeftButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Retry_Shortcut, retryCommand);
            _templateBuilder.AddRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Skip_Shortcut, skipCommand);
            _templateBuilder.AddIcon();
            return _templateBuilder.GetFinishedTemplateView();
        }

        protected TemplateView GetErrorTemplateView(ViewModel viewModel)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddErrorStatus();
            _templateBuilder.AddIcon();
            return _templateBuilder.GetFinishedTemplateView();
        }

        /// <summary>
        /// The error flag only changes the status colour; no icon is added, unlike the error
        /// helpers above.
        /// </summary>
        protected TemplateView GetRightButtonTemplateView(ViewModel viewModel, string buttonText, ICommand buttonCommand, bool error)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddRightButton(buttonText, buttonCommand);
            if(error)
            {
                _templateBuilder.AddErrorStatus();
            }
            return _templateBuilder.GetFinishedTemplateView();
        }

        /// <summary>
        /// Uses the right button for OK so the entered value can be confirmed; the field label and
        /// default come from the given InputField.
        /// </summary>
        protected TemplateView GetInputFieldTemplateView(ViewModel viewModel, InputField inputField, ICommand okCommand)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddInputField(inputField);
            _templateBuilder.AddRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_OK_Shortcut, okCommand);
            return _templateBuilder.GetFinishedTemplateView();
        }

        protected TemplateView GetSuccessTemplateView(ViewModel viewModel, string labelText)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddIcon();
            return _templateBuilder.GetFinishedTemplateView();
        }

        protected TemplateView GetSuccessTemplateViewWithOk(ViewModel viewModel, string labelText, ICommand okCommand)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_OK_Shortcut, okCommand);
            _templateBuilder.AddIcon();
            return _templateBuilder.GetFinishedTemplateView();
        }

        /// <summary>
        /// Uses the same status colour as errors but adds no icon, with Proceed on the right
        /// button.
        /// </summary>
        protected TemplateView GetWarningTemplateViewWithProceed(ViewModel viewModel, string labelText, ICommand proceedCommand)
        {
            _templateBuilder.CreateTemplateView(viewModel);
            _templateBuilder.AddErrorStatus();
            _templateBuilder.AddRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Proceed_Shortcut, proceedCommand);
            return _templateBuilder.GetFinishedTemplateView();
        }

        /// <summary>
        /// Uses the separate label-data builder rather than the shared template builder, returning
        /// a SpecificLabelDataView with OK on its right button.
        /// </summary>
        protected SpecificLabelDataView GetSpecificLabelDataView(ViewModel viewModel, ICommand okCommand)
        {
            _addSpecificLabelDataViewBuilder.CreateTemplateView(viewModel);
            _addSpecificLabelDataViewBuilder.AddRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_OK_Shortcut, okCommand);
            return _addSpecificLabelDataViewBuilder.GetFinishedTemplateView();
        }
    }
}
