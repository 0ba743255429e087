using System.Windows.Input;
using System.Windows.Forms;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Commands;
using Languages;
using MultiOneWorkflowGUI.Models;

namespace MultiOneWorkflowGUI.ViewModels.Preferences
{
    /// <summary>
    /// View model for the barcode reading tab on the preferences screen.
    /// Extends the generic preferences tab item view model with the barcode reading settings.
    /// </summary>
    class BarcodeReadingPreferencesViewModel : PreferencesTabItemGenericViewModel
    {
        private bool _barcodeReading;

        /// <summary>
        /// Initializes a new instance of the <see cref="BarcodeReadingPreferencesViewModel"/> class.
        /// </summary>
        /// <param name="storage">The workflow storage item containing the temporary settings.</param>
        public BarcodeReadingPreferencesViewModel(WorkflowStorage storage) : base(storage)
        {
            // Barcode reading counts as on only for the Barcode mode. Any other stored mode shows
            // as off, and saving then writes SimpleDialog back.
            _barcodeReading = (Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.Barcode);
            // This is a plain auto property, so setting it sends no change notification. The
            // dialog method raises the notification by hand after it assigns a path.
            BarcodeReadingFeaturesFilesLocation = Storage.BarcodeReadingFeaturesFilesLocation;
        }

        /// <summary>
        /// Defines the folder browser dialog command property.
        /// </summary>
        public ICommand OpenBarcodeReadingFeaturesFilesLocationDialogCommand => new RelayCommand(parameter => ChangeBarcodeReadingFeaturesFilesLocation());

        /// <summary>
        /// Bindable property indicating whether barcode reading is enabled.
        /// </summary>
        public bool BarcodeReading
        {
            // Only this flag and the location feed FeatureFileSelectionMode. The bool is mapped to
            // Barcode or SimpleDialog when the preferences are stored.
            get => _barcodeReading;
            set
            {
                _barcodeReading = value;
                InvokePropertyChanged(nameof(BarcodeReading));
            }
        }

        /// <summary>
        /// Bindable property indicating the label files directory defined by the path to look for features in case "barcode read label" option is used.
        /// </summary>
        public string BarcodeReadingFeaturesFilesLocation { get; set; }

        /// <summary>
        /// Stores the preferences.
        /// A call to the storage item is done to store the preferences of the current session.
        /// A call to the settings manager is done to comply with the preference locating scheme.
        /// </summary>
        internal override void StorePreferences()
        {
            // The session storage and the persisted settings are both written from the same flag,
            // so the two copies stay in step. A change to one mapping must be made in both places.
            Storage.FeatureFileSelectionMode = _barcodeReading ? FeatureFileSelectionMode.Barcode : FeatureFileSelectionMode.SimpleDialog;
            Storage.BarcodeReadingFeaturesFilesLocation = BarcodeReadingFeaturesFilesLocation;

            // This persisted copy is what later sessions start from. The storage copy only affects
            // the running workflow.
            WorkflowSettingsManager.Settings.FeatureFileSelectionMode = _barcodeReading ? FeatureFileSelectionMode.Barcode : FeatureFileSelectionMode.SimpleDialog;
            WorkflowSettingsManager.Settings.BarcodeReadingFeaturesFilesLocation = BarcodeReadingFeaturesFilesLocation;
        }

        /// <summary>
        /// Opens the folder browser dialog.
        /// </summary>
        private void ChangeBarcodeReadingFeaturesFilesLocation()
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                // Starting the dialog at the current location lets a cancelled browse keep the old
                // path.
                folderDialog.SelectedPath = BarcodeReadingFeaturesFilesLocation;
                folderDialog.ShowNewFolderButton = false;
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    BarcodeReadingFeaturesFilesLocation = folderDialog.SelectedPath;
                }
            }
            // The notification is raised even when the dialog is cancelled. That is harmless
            // because the value is then unchanged.
            InvokePropertyChanged(nameof(BarcodeReadingFeaturesFilesLocation));
        }
    }
}
