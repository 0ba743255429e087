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
    /// View model for the data logging tab on the preferences screen.
    /// Extends the generic preferences tab item view model with the data logging settings.
    /// </summary>
    class DataLoggingPreferencesViewModel : PreferencesTabItemGenericViewModel
    {
        private bool _dataLoggingEnabled;
        private bool _readDevicePropertiesEnabled;
        private bool _useCustomFieldsEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataLoggingPreferencesViewModel"/> class.
        /// </summary>
        /// <param name="storage">The workflow storage item containing the temporary settings.</param>
        public DataLoggingPreferencesViewModel(WorkflowStorage storage) : base(storage)
        {
            // The backing fields are set directly, so no change notifications fire while the view
            // model is being built.
            _dataLoggingEnabled = Storage.DataLoggingEnabled;
            DataLoggingFileLocation = Storage.DataLoggingFileLocation;
            DataLoggingFileGenerationFrequency = Storage.DataLoggingFileGenerationFrequency;
            _readDevicePropertiesEnabled = Storage.DataLoggingReadDevicePropertiesEnabled;
            // The storage name DataLoggingSpecificData and the settings name
            // DataLoggingUseCustomData hold the same flag that the view shows as
            // UseCustomFieldsEnabled.
            _useCustomFieldsEnabled = Storage.DataLoggingSpecificData;
        }

        /// <summary>
        /// Defines the folder browser dialog command property.
        /// </summary>
        public ICommand OpenDataLoggingLocationDialogCommand => new RelayCommand(parameter => ChangeDataLoggingLocation());

        /// <summary>
        /// Bindable property indicating whether data logging is enabled or not.
        /// </summary>
        public bool DataLoggingEnabled
        {
            get => _dataLoggingEnabled;
            set
            {
                _dataLoggingEnabled = value;
                InvokePropertyChanged(nameof(DataLoggingEnabled));
            }
        }
        
        /// <summary>
        /// Bindable property indicating whether device properties are read or not.
        /// </summary>
        public bool ReadDevicePropertiesEnabled
        {
            get => _readDevicePropertiesEnabled;
            set
            {
                _readDevicePropertiesEnabled = value;
                InvokePropertyChanged(nameof(ReadDevicePropertiesEnabled));
            }
        }

        /// <summary>
        /// Bindable property indicating whether custom fields are used or not.
        /// </summary>
        public bool UseCustomFieldsEnabled
        {
            get => _useCustomFieldsEnabled;
            set
            {
                _useCustomFieldsEnabled = value;
                InvokePropertyChanged(nameof(UseCustomFieldsEnabled));
            }
        }

        /// <summary>
        /// Bindable property indicating the location to store the data logging files.
        /// </summary>
        public string DataLoggingFileLocation { get; set; }


        /// <summary>
        /// Bindable property indicating the selected data logging file generation frequency.
        /// </summary>
        public DataLoggingFileGenerationFrequency DataLoggingFileGenerationFrequency { get; set; }

        /// <summary>
        /// Bindable collection indicating the possible data logging file generation frequencies that can be selected.
        /// </summary>
        public Dictionary<string, DataLoggingFileGenerationFrequency> DataLoggingFileGenerationFrequencies => new Dictionary<string, DataLoggingFileGenerationFrequency>()
        {
            {Resources.WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerDevice, DataLoggingFileGenerationFrequency.PerDevice},
            {Resources.WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerBatch, DataLoggingFileGenerationFrequency.PerBatch},
            {Resources.WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerDay, DataLoggingFileGenerationFrequency.PerDay},
            {Resources.WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerWeek, DataLoggingFileGenerationFrequency.PerWeek},
            {Resources.WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerMonth, DataLoggingFileGenerationFrequency.PerMonth}
        };

        /// <summary>
        /// Stores the preferences.
        /// A call to the storage item is done to store the preferences of the current session.
        /// A call to the settings manager is done to comply with the preference locating scheme.
        /// </summary>
        internal override void StorePreferences()
        {
            // The fields are read directly rather than through the properties. Both reflect the
            // last value the view bound.
            Storage.DataLoggingEnabled = _dataLoggingEnabled;
            Storage.DataLoggingFileLocation = DataLoggingFileLocation;
            Storage.DataLoggingFileGenerationFrequency = DataLoggingFileGenerationFrequency;
            Storage.DataLoggingReadDevicePropertiesEnabled = _readDevicePropertiesEnabled;
            Storage.DataLoggingSpecificData = _useCustomFieldsEnabled;

            // This persists the same five values so the next session starts with them. Keep this
            // list in step with the storage block above.
            WorkflowSettingsManager.Settings.DataLoggingEnabled = _dataLoggingEnabled;
            WorkflowSettingsManager.Settings.DataLoggingFileLocation = DataLoggingFileLocation;
            WorkflowSettingsManager.Settings.DataLoggingFileGenerationFrequency = DataLoggingFileGenerationFrequency;
            WorkflowSettingsManager.Settings.DataLoggingReadDevicePropertiesEnabled = _readDevicePropertiesEnabled;
            // The settings name differs from the storage name DataLoggingSpecificData. Renaming
            // either one needs both sides checked.
            WorkflowSettingsManager.Settings.DataLoggingUseCustomData = _useCustomFieldsEnabled;
        }

        /// <summary>
        /// Opens the folder browser dialog.
        /// </summary>
        private void ChangeDataLoggingLocation()
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                // The dialog opens at the current folder. The new-folder button is hidden, so only
                // an existing folder can be picked.
                folderDialog.SelectedPath = DataLoggingFileLocation;
                folderDialog.ShowNewFolderButton = false;
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    DataLoggingFileLocation = folderDialog.SelectedPath;
                }
            }
            // This is raised even when the dialog is cancelled, because DataLoggingFileLocation
            // does not notify on its own.
            InvokePropertyChanged(nameof(DataLoggingFileLocation));
        }
    }
}
