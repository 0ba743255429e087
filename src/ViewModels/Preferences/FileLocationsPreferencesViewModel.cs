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
    /// View model for the file locations tab on the preferences screen.
    /// Extends the generic preferences tab item view model with the file locations settings.
    /// </summary>
    class FileLocationsPreferencesViewModel : PreferencesTabItemGenericViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileLocationsPreferencesViewModel"/> class.
        /// </summary>
        /// <param name="storage">The workflow storage item containing the temporary settings.</param>
        public FileLocationsPreferencesViewModel(WorkflowStorage storage) : base(storage)
        {
            // Both locations are auto properties. They reach the view only at construction or
            // through the explicit notifications in the dialog methods.
            SupportedDevicesFileLocation = Storage.SupportedDevicesFileLocation;
            SchedulerFileLocation = Storage.SchedulerFileLocation;
        }

        /// <summary>
        /// Defines the supported devices file browser dialog command property.
        /// </summary>
        public ICommand OpenSupportedDevicesFileDialogCommand => new RelayCommand(parameter => ChangeSupportedDevicesFileLocation());

        /// <summary>
        /// Defines the scheduler file browser dialog command property.
        /// </summary>
        public ICommand OpenSchedulerFileDialogCommand => new RelayCommand(parameter => ChangeSchedulerFileLocation());

        /// <summary>
        /// Bindable property indicating the location of the supported devices file.
        /// </summary>
        public string SupportedDevicesFileLocation { get; set; }

        /// <summary>
        /// Bindable property indicating the location of the scheduler file.
        /// </summary>
        public string SchedulerFileLocation { get; set; }

        /// <summary>
        /// Stores the preferences.
        /// A call to the storage item is done to store the preferences of the current session.
        /// A call to the settings manager is done to comply with the preference locating scheme.
        /// </summary>
        internal override void StorePreferences()
        {
            // Each path goes both to the session storage and to the persisted settings. An
            // unchanged cancelled browse keeps the previous path in both.
            Storage.SupportedDevicesFileLocation = SupportedDevicesFileLocation;
            Storage.SchedulerFileLocation = SchedulerFileLocation;
            WorkflowSettingsManager.Settings.SupportedDevicesFileLocation = SupportedDevicesFileLocation;
            WorkflowSettingsManager.Settings.SchedulerFileLocation = SchedulerFileLocation;
        }

        /// <summary>
        /// Opens the file browser dialog for the supported devices file.
        /// </summary>
        private void ChangeSupportedDevicesFileLocation()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                // Only *.xml files can be chosen as the supported devices file.
                openFileDialog.Filter = $"{Resources.WorkflowStrings.PreferencesViewModel_SupportedDevices}|*.xml";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    SupportedDevicesFileLocation = openFileDialog.FileName;
                }
            }
            // The notification is needed because the property has no notifying setter.
            InvokePropertyChanged(nameof(SupportedDevicesFileLocation));
        }

        /// <summary>
        /// Opens the file browser dialog for the scheduler file.
        /// </summary>
        private void ChangeSchedulerFileLocation()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                // The scheduler file filter is *.mos. This is the same extension the barcode
                // handler treats as a scheduler file.
                openFileDialog.Filter = $"{Resources.WorkflowStrings.PreferencesViewModel_MultiOneSchedulerFile}|*.mos";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    SchedulerFileLocation = openFileDialog.FileName;
                }
            }
            // This is raised after every dialog close, so the bound text always matches the
            // property.
            InvokePropertyChanged(nameof(SchedulerFileLocation));
        }
    }
}
