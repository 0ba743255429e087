using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Forms;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Commands;
using Languages;
using MultiOneWorkflowGUI.Models;

namespace MultiOneWorkflowGUI.ViewModels.Preferences
{
    using Resources = Languages.Resources;

    /// <summary>
    /// View model for the configuration tab on the preferences screen.
    /// Extends the generic preferences tab item view model with the configuration settings.
    /// </summary>
    class ConfigurationPreferencesViewModel : PreferencesTabItemGenericViewModel
    {
        private bool _useLocalPreferences;
        private bool _useWorkflowConfigFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationPreferencesViewModel"/> class.
        /// </summary>
        /// <param name="storage">The workflow storage item containing the temporary settings.</param>
        public ConfigurationPreferencesViewModel(WorkflowStorage storage) : base(storage)
        {
            // The session values come from the storage item, but the device check and DALI flags
            // come from the persisted settings. A tab that is opened again therefore shows saved
            // values for those flags, not the session ones.
            CheckUniqueId = Storage.CheckUniqueId;
            DisplayFeatures = Storage.DisplayFeatures;
            ConfigurationMode = Storage.ConfigurationMode;
            WorkflowConfigurationFileLocation = Storage.WorkflowConfigurationFileLocation;
            UseLocalPreferences = Storage.UseLocalPreferences;
            UseWorkflowConfigFile = Storage.UseWorkflowConfigFile;

            // These flags have no session field of their own here. They go into
            // Storage.WorkflowConfiguration only when local preferences are in use.
            CheckDeviceModel = WorkflowSettingsManager.Settings.CheckDeviceModel;
            DaliVerify = WorkflowSettingsManager.Settings.DaliVerify;
            DaliIdentifyAlways = WorkflowSettingsManager.Settings.DaliIdentifyAlways;
            DaliMultipleDevice = WorkflowSettingsManager.Settings.DaliMultipleDevice;
            DaliCheckDevicePresent = WorkflowSettingsManager.Settings.DaliCheckDevicePresent;
            DaliCommissionAll = WorkflowSettingsManager.Settings.DaliCommissionAll;
            DaliFactoryNew = WorkflowSettingsManager.Settings.DaliFactoryNew;
        }

        /// <summary>
        /// Defines the file browser dialog command property.
        /// </summary>
        public ICommand OpenWorkflowFileDialogCommand => new RelayCommand(parameter => ChangeWorkflowConfigFileLocation());

        /// <summary>
        /// Bindable property indicating whether Verify and Write are done.
        /// </summary>
        public bool DaliVerify { get; set; }

        /// <summary>
        /// Bindable property indicating whether Always identify the device or not.
        /// </summary>
        public bool DaliIdentifyAlways { get; set; }

        /// <summary>
        /// Bindable property indicating whether to write different configurations to each device in the batch or not.
        /// </summary>
        public bool DaliMultipleDevice { get; set; }

        /// <summary>
        /// Bindable property indicating whether to check the device is present or not.
        /// </summary>
        public bool DaliCheckDevicePresent { get; set; }

        /// <summary>
        /// Bindable property indicating whether to commission all or useAddresses.
        /// </summary>
        public bool DaliCommissionAll { get; set; }

        /// <summary>
        /// Bindable property indicating whether to set factory new ballasts to DALI-2.
        /// </summary>
        public bool DaliFactoryNew { get; set; }

        /// <summary>
        /// Bindable property indicating the location of the workflow configuration file.
        /// </summary>
        public string WorkflowConfigurationFileLocation { get; set; }

        /// <summary>
        /// Bindable property indicating whether to check the device model or not.
        /// </summary>
        public bool CheckDeviceModel { get; set; }

        /// <summary>
        /// Bindable property indicating whether to check for matches with the unique Id of the device or not.
        /// </summary>
        public bool CheckUniqueId { get; set; }

        /// <summary>
        /// Bindable property indicating whether to display the written features or not.
        /// </summary>
        public bool DisplayFeatures { get; set; }

        /// <summary>
        /// Bindable property indicating whether the workflow configuration file have been disabled.
        /// </summary>
        public bool UseLocalPreferences
        {
            // The two flags below are stored independently. Nothing here makes them exclusive, so
            // the view has to keep them apart.
            get => _useLocalPreferences;
            set
            {
                _useLocalPreferences = value;
                InvokePropertyChanged(nameof(UseLocalPreferences));
            }
        }

        /// <summary>
        /// Bindable property indicating whether the workflow configuration file have been enabled.
        /// </summary>
        public bool UseWorkflowConfigFile
        {
            get => _useWorkflowConfigFile;
            set
            {
                _useWorkflowConfigFile = value;
                InvokePropertyChanged(nameof(UseWorkflowConfigFile));
            }
        }

        /// <summary>
        /// Bindable property indicating the current configuration mode.
        /// </summary>
        public DeviceConfigurationMode ConfigurationMode { get; set; }

        /// <summary>
        /// Gets the configuration modes.
        /// </summary>
        public Dictionary<string, DeviceConfigurationMode> ConfigurationModes => new Dictionary<string, DeviceConfigurationMode>()
        {
            {Resources.WorkflowStrings.PreferencesViewModel_ConfigurationMode_Unlimited, DeviceConfigurationMode.Unlimited},
            {Resources.WorkflowStrings.PreferencesViewModel_ConfigurationMode_BatchSize, DeviceConfigurationMode.Batch},
            {Resources.WorkflowStrings.PreferencesViewModel_ConfigurationMode_SingleShot, DeviceConfigurationMode.SingleShot}
        };

        /// <summary>
        /// Stores the preferences.
        /// A call to the storage item is done to store the preferences of the current session.
        /// A call to the settings manager is done to comply with the preference locating scheme.
        /// </summary>
        internal override void StorePreferences()
        {
            Storage.CheckUniqueId = CheckUniqueId;
            Storage.DisplayFeatures = DisplayFeatures;
            Storage.ConfigurationMode = ConfigurationMode;
            Storage.WorkflowConfigurationFileLocation = WorkflowConfigurationFileLocation;
            Storage.UseLocalPreferences = UseLocalPreferences;
            Storage.UseWorkflowConfigFile = UseWorkflowConfigFile;
            // The device behaviour flags only overwrite the session workflow configuration when
            // local preferences are chosen. Otherwise the configuration loaded from the workflow
            // file stays in force for this session, even though the settings below still persist
            // the values.
            if (UseLocalPreferences)
            {
                Storage.WorkflowConfiguration.CheckDeviceModel = CheckDeviceModel;
                // Note the name mapping: DaliVerify becomes WriteAndVerify, and DaliMultipleDevice
                // becomes MultipleDeviceConfiguring.
                Storage.WorkflowConfiguration.WriteAndVerify = DaliVerify;
                Storage.WorkflowConfiguration.MultipleDeviceConfiguring = DaliMultipleDevice;
                Storage.WorkflowConfiguration.IdentifyAlways = DaliIdentifyAlways;
                Storage.WorkflowConfiguration.CheckDevicePresent = DaliCheckDevicePresent;
                Storage.WorkflowConfiguration.CommissionAll = DaliCommissionAll;
                Storage.WorkflowConfiguration.DaliFactoryNew = DaliFactoryNew;
            }

            // Every value is persisted whatever UseLocalPreferences is, so later sessions reload
            // the user's last choices.
            WorkflowSettingsManager.Settings.CheckUniqueId = CheckUniqueId;
            WorkflowSettingsManager.Settings.DisplayFeatures = DisplayFeatures;
            WorkflowSettingsManager.Settings.ConfigurationMode = ConfigurationMode;
            WorkflowSettingsManager.Settings.WorkflowConfigurationFileLocation = WorkflowConfigurationFileLocation;
            WorkflowSettingsManager.Settings.UseLocalPreferences = UseLocalPreferences;
            // The persisted name is UseWorkflowConfig, not UseWorkflowConfigFile.
            WorkflowSettingsManager.Settings.UseWorkflowConfig = UseWorkflowConfigFile;
            WorkflowSettingsManager.Settings.CheckDeviceModel = CheckDeviceModel;
            WorkflowSettingsManager.Settings.DaliVerify = DaliVerify;
            WorkflowSettingsManager.Settings.DaliIdentifyAlways = DaliIdentifyAlways;
            WorkflowSettingsManager.Settings.DaliMultipleDevice = DaliMultipleDevice;
            WorkflowSettingsManager.Settings.DaliCheckDevicePresent = DaliCheckDevicePresent;
            WorkflowSettingsManager.Settings.DaliCommissionAll = DaliCommissionAll;
            WorkflowSettingsManager.Settings.DaliFactoryNew = DaliFactoryNew;
        }

        /// <summary>
        /// Opens the file browser dialog.
        /// </summary>
        private void ChangeWorkflowConfigFileLocation()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                // The filter pairs the localized label with *.txt. The user can pick only text
                // files as the workflow configuration.
                openFileDialog.Filter = $"{Resources.WorkflowStrings.PreferencesViewModel_WorkflowConfiguration}|*.txt";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    WorkflowConfigurationFileLocation = openFileDialog.FileName;
                }
            }
            // This is raised after the dialog closes whatever its result, because the auto
            // property does not notify by itself.
            InvokePropertyChanged(nameof(WorkflowConfigurationFileLocation));
        }
    }
}
