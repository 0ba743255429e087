using System.Windows.Controls;
using System.Linq;

using Activities;

using FeaturesHandler;
using FeaturesHandler.Activity;
using Languages;

using MultiOneWorkflowCore;

using MultiOneWorkflowGUI.Commands;
using MultiOneWorkflowGUI.Services.Views;

using Utility;

namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// View model for the displayable WizardPage user controls.
    /// </summary>
    internal class WizardPageViewModel : ViewModel
    {
        /// <summary>
        /// Initializes a new instance of the WizardPageViewModel.
        /// </summary>
        /// <param name="storage">workflow storage.</param>
        /// <param name="wizardPageViewFactory">wizard page view factory.</param>
        internal WizardPageViewModel(WorkflowStorage storage, WizardPageViewFactory wizardPageViewFactory) : base(storage)
        {
            // Every visibility flag is taken once, at construction. A step change needs a new view
            // model, not a property notification.
            var wizardPage = wizardPageViewFactory.GetView(Storage.CurrentStep, Storage.GuiMessage);
            CurrentActivityUserControl = wizardPage.UserControl;
            CancelBatchVisible = wizardPage.CancelBatchVisible;
            FileLocationVisible = wizardPage.FileLocationVisible;
            SchedulerFileLocationVisible = wizardPage.SchedulerFileLocationVisible;
            FinishBatchVisible =  wizardPage.FinishBatchVisible;
            ProgressBarVisible = wizardPage.ProgressBarVisible;

            // Batch configuring depends only on the Batch mode, not on the current step.
            BatchConfiguring = storage.ConfigurationMode == DeviceConfigurationMode.Batch;
            // Device info is hidden on the read, designing, presence check and address update
            // steps. It is also hidden unless a single device feature file is in use.
            DeviceInfoInFile = storage.DeviceInfoInFile && Storage.CurrentStep != Step.ReadDeviceInfo && storage.CurrentStep != Step.DesigningBatch && Storage.ConfigurationType == DeviceConfigurationType.SingleDeviceConfiguratorFile && storage.CurrentStep != Step.CheckDevicesPresent && storage.CurrentStep != Step.ApplyDsiAddressUpdate;
            // The features list needs three things: DisplayFeatures, the page's own flag, and no
            // scheduler file. It is excluded on the same four steps as device info.
            FeaturesWrittenVisible = storage.DisplayFeatures && (wizardPage.FeaturesWrittenVisible && storage.ConfigurationType != DeviceConfigurationType.BatchSchedulerFile && storage.CurrentStep != Step.ReadDeviceInfo && storage.CurrentStep != Step.DesigningBatch && storage.CurrentStep != Step.CheckDevicesPresent && storage.CurrentStep != Step.ApplyDsiAddressUpdate);
        }
        /// <summary>
        /// The user control of the current workflow step bindable property.
        /// </summary>
        public UserControl CurrentActivityUserControl { get; private set; }

        /// <summary>
        /// The is cancel batch visible to the user bindable property.
        /// </summary>
        public bool CancelBatchVisible { get; private set; }

        /// <summary>
        /// The is finish batch visible to the user bindable property.
        /// </summary>
        public bool FinishBatchVisible { get; private set; }

        /// <summary>
        /// The is file location data visible to the user bindable property.
        /// </summary>
        public bool FileLocationVisible { get; private set; }

        /// <summary>
        /// The scheduler file location data visible to the user bindable property.
        /// </summary>
        public bool SchedulerFileLocationVisible { get; private set; }

        /// <summary>
        /// The is progress bar visible to the user bindable property.
        /// </summary>
        public bool ProgressBarVisible { get; private set; }

        /// <summary>
        /// Indicates if batch is being used for configuring the device or just checking its presence.
        /// </summary>
        public bool BatchConfiguring { get; private set; }

        /// <summary>
        /// Indicates if the device info is availible to be displayed.
        /// </summary>
        public bool DeviceInfoInFile { get; private set; }

        /// <summary>
        /// Indicates if the features written are to be displayed.
        /// </summary>
        public bool FeaturesWrittenVisible { get; private set; }

        /// <summary>
        /// The features written.
        /// </summary>
        public string FeaturesWritten
        {
            get
            {
                if (Storage.FeatureConfigFileData == null)
                    return string.Empty;
                // This gives a comma separated list of short feature names in file order. For
                // example, two features give "A, B". With no file data the result is empty.
                return string.Join(", ", Storage.FeatureConfigFileData.Features.Select(x => FeatureSet.GetShortNameByFeatureId(x.FeatureId)).ToArray());
            }
        }

        /// <summary>
        /// The displayable device name and version.
        /// </summary>
        public string DeviceInfoDisplayableName
        {
            get
            {
                if (Storage.FeatureConfigFileData == null)
                    return string.Empty;
                // The name and version are joined by one space. If the file data is missing this
                // returns empty rather than throwing.
                return $"{Storage.FeatureConfigFileData.DeviceInfo.DeviceName} {Storage.FeatureConfigFileData.DeviceInfo.DeviceVersion}";
            }
        }
        
        /// <summary>
        /// The progress counter bindable property.
        /// </summary>
        public string ProgressCounter
        {
            // This reads as "done/size", for example 3/10. The counter is computed on every get,
            // but nothing here raises a change notification for it.
            get => ProgressBarVisible ? $"{Storage.BatchProgress}/{Storage.BatchSize}" : string.Empty;
        }

        /// <summary>
        /// The file location visible bindable property.
        /// </summary>
        public string FileLocation
        {
            get
            {
                var fileLocation = Storage.FileLocation;
                if (Storage.ConfigurationType == DeviceConfigurationType.BatchSchedulerFile)
                {
                    // For scheduler file configurations the shown path is the scheduler file,
                    // which SetConfigurationTypeAndFilePath stores separately.
                    fileLocation = Storage.SingleShotSchedulerFileLocation;
                }
                return fileLocation;
            }
        } 

        /// <summary>
        /// The scheduler file location visible bindable property.
        /// </summary>
        public string SchedulerFileLocation
        {
            get => Storage.SchedulerFileLocation;
        } 

        /// <summary>
        /// Defines the click event of the cancel batch button.
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get => new RelayCommand(parameter => Cancel());
        }

        /// <summary>
        /// Defines the click event of the finish batch button.
        /// </summary>
        public System.Windows.Input.ICommand FinishBatchCommand
        {
            get => new RelayCommand(parameter => FinishBatch());
        }

        /// <summary>
        /// Cancels the batch by changing the current user action to cancel.
        /// </summary>
        private void Cancel()
        {
            // This runs off the UI thread. The counters are reset before Cancel is set, so
            // whatever reacts to the user action sees fresh values.
            Threading.ThreadedExecution(() =>
            {
                ResetUserDefinedStorageItems();
                Storage.UserAction = UserAction.Cancel;
                // The canceled marker is set after the user action.
                Storage.FirstTimeOrBatchCanceled = true;
            }, "CancelThread");
        }

        /// <summary>
        /// Finishes the batch by changing the current user action to continue.
        /// </summary>
        private void FinishBatch()
        {
            Threading.ThreadedExecution(() =>
            {
                ResetUserDefinedStorageItems();
                // Finishing resets the same items as cancelling but sets Continue and leaves the
                // canceled marker alone.
                Storage.UserAction = UserAction.Continue;
            }, "ContinueThread");
        }

        /// <summary>
        /// Resets the user defined storage items to their default values.
        /// </summary>
        private void ResetUserDefinedStorageItems()
        {
            // The defaults are 0 progress and a batch size of 1. That makes the counter read "0/1"
            // rather than dividing into an empty batch.
            Storage.BatchProgress = 0;
            Storage.BatchSize = 1;

            Storage.SpecificLabelDataValue1 = string.Empty;
            Storage.SpecificLabelDataValue2 = string.Empty;
            Storage.DataLoggingBatchFileName = string.Empty;
            // A new list replaces the old one instead of clearing it, so any holder of the old
            // list keeps its contents.
            Storage.FeaturesWrittenToDevice = new System.Collections.Generic.List<IFeatureInfo>();
        }
    }
}
