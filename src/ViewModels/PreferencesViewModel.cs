using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using Languages.Resources;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Commands;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.ViewModels.Preferences;

namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// View model for the Preferences dialog.
    /// </summary>
    public class PreferencesViewModel : ViewModel
    {
        private readonly WorkflowStorage _storage;
        /// <summary>
        /// Filled once by InitializeViewModels in a fixed order; StorePreferences and
        /// RestartRequired walk this list, so a tab view model left out of it is neither saved nor
        /// checked for restart.
        /// </summary>
        private readonly List<PreferencesTabItemGenericViewModel> _preferencesViewModels = new List<PreferencesTabItemGenericViewModel>();

        /// <summary>
        /// Create a new instance of the PreferencesViewModel.
        /// </summary>
        /// <param name="storage"></param>
        public PreferencesViewModel(WorkflowStorage storage)
        {
            _storage = storage;
            // Runs inside the constructor, so every tab property is set before the view binds to
            // them.
            InitializeViewModels();
        }

        /// <summary>
        /// Triggered when the view wants to request a restart from the user.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> RequestRestart;

        /// <summary>
        /// Request raised when the save of the preferences did not go well.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> SaveExceptionHappened;

        /// <summary>
        /// Request raised when the view has to be closed.
        /// </summary>
        public event EventHandler RequestClose;

        /// <summary>
        /// A new RelayCommand is built on each get; the command keeps no state of its own.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    SavePreferences();
                });
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    InvokeRequestClose();
                });
            }
        }

        /// <summary>
        /// Holds the data context regarding General preferences.
        /// </summary>
        public PreferencesTabItemGenericViewModel GeneralPreferencesViewModel { get; private set; }
        

        /// <summary>
        /// Holds the data context regarding File locations preferences.
        /// </summary>
        public PreferencesTabItemGenericViewModel FileLocationsPreferencesViewModel { get; private set; }
        
        /// <summary>
        /// Holds the data context regarding Configuration preferences.
        /// </summary>
        public PreferencesTabItemGenericViewModel ConfigurationPreferencesViewModel { get; private set; }

        /// <summary>
        /// Holds the data context regarding Label Data preferences.
        /// </summary>
        public PreferencesTabItemGenericViewModel LabelDataPreferencesViewModel { get; private set; }

        /// <summary>
        /// Holds the data context regarding Barcode Reading preferences.
        /// </summary>
        public PreferencesTabItemGenericViewModel BarcodeReadingPreferencesViewModel { get; private set; }

        /// <summary>
        /// Holds the data context regarding Data Logging preferences.
        /// </summary>
        public PreferencesTabItemGenericViewModel DataLoggingPreferencesViewModel { get; private set; }

        /// <summary>
        /// Holds the information if restart is required.
        /// </summary>
        public bool RestartRequired
        {
            get
            {
                // RestartRequired is true only after OK was pressed; a tab that needs a restart
                // does not count while the dialog is still open or after the restart prompt was
                // declined.
                return _preferencesViewModels.Any(x => x.RestartRequired) && OkButtonPressed;
            }
        }

        /// <summary>
        /// Holds the information if the OK-button was pressed.
        /// </summary>
        public bool OkButtonPressed { get; set; }

        /// <summary>
        /// Invokes the saving of the preferences done in the preferences view models.
        /// This function may also ask the user if it really wants to save the preferences.
        /// </summary>
        internal void StorePreferences()
        {
            // Each tab writes its values into the shared settings before the single Save below;
            // calling Save first would persist the old values.
            foreach (var preferencesViewModel in _preferencesViewModels)
            {
                preferencesViewModel.StorePreferences();
            }

            try
            {
                WorkflowSettingsManager.Save();
                // The load-failure flag on storage is cleared only when Save completes without
                // throwing.
                _storage.UserPreferencesLoadFailure = false;
            }
            catch (Exception)
            {
                // Any exception from Save is reported to the view instead of being thrown; the
                // dialog still closes afterwards.
                SaveExceptionHappened?.Invoke(this, new MessageBoxEventArgs(WorkflowStrings.PreferencesViewModel_Error, WorkflowStrings.PreferencesViewModel_Error_SavingPreferences, null, MessageBoxButtons.OK));
            }

            // Runs whether or not Save failed, so the dialog always closes after storing.
            InvokeRequestClose();
        }

        /// <summary>
        /// Initializes the view models for the different tabs in the preferences view.
        /// </summary>
        private void InitializeViewModels()
        {
            GeneralPreferencesViewModel = new GeneralPreferencesViewModel(_storage);
            _preferencesViewModels.Add(GeneralPreferencesViewModel);

            FileLocationsPreferencesViewModel = new FileLocationsPreferencesViewModel(_storage);
            _preferencesViewModels.Add(FileLocationsPreferencesViewModel);

            ConfigurationPreferencesViewModel = new ConfigurationPreferencesViewModel(_storage);
            _preferencesViewModels.Add(ConfigurationPreferencesViewModel);

            LabelDataPreferencesViewModel = new LabelDataPreferencesViewModel(_storage);
            _preferencesViewModels.Add(LabelDataPreferencesViewModel);

            BarcodeReadingPreferencesViewModel = new BarcodeReadingPreferencesViewModel(_storage);
            _preferencesViewModels.Add(BarcodeReadingPreferencesViewModel);

            DataLoggingPreferencesViewModel = new DataLoggingPreferencesViewModel(_storage);
            _preferencesViewModels.Add(DataLoggingPreferencesViewModel);
        }

        /// <summary>
        /// Saves the user preferences done in the GUI.
        /// </summary>
        private void SavePreferences()
        {
            // Must be set before RestartRequired is read, since that getter also requires
            // OkButtonPressed.
            OkButtonPressed = true;

            if (RestartRequired)
            {
                // When a restart is needed nothing is stored here; storing waits for the user's
                // answer in HandleRestartDialogResult.
                InvokeRequestRestart();
            }
            else
            {
                StorePreferences();
            }
        }

        /// <summary>
        /// Handles the result from the restart message box.
        /// </summary>
        /// <param name="result">Dialog result.</param>
        private void HandleRestartDialogResult(DialogResult result)
        {
            if (result == DialogResult.OK)
            {
                OkButtonPressed = true;
                StorePreferences();
            }
            else
            {
                // Resetting the flag makes RestartRequired false, so the caller does not restart
                // after a cancelled prompt and nothing is stored.
                OkButtonPressed = false;
            }
        }

        /// <summary>
        /// Requests the restart.
        /// </summary>
        private void InvokeRequestRestart()
        {
            // The view shows an OK/Cancel box and passes the result to HandleRestartDialogResult.
            RequestRestart?.Invoke(this, new MessageBoxEventArgs(
                WorkflowStrings.PreferencesView_RestartDialog_Title,
                WorkflowStrings.PreferencesView_RestartDialog_Text,
                HandleRestartDialogResult,
                MessageBoxButtons.OKCancel));
        }

        /// <summary>
        /// Requests the close of the view.
        /// </summary>
        private void InvokeRequestClose()
        {
            RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
