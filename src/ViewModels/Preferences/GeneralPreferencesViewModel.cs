/*
 * Holds the General tab of the preferences, with the language choice and the start-maximized flag.
 * The language starts from the current storage value and the flag from the settings file.
 * StorePreferences writes the language to both storage and settings, but the flag to settings
 * only.
 */
using System.Collections.Generic;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.Resources;

namespace MultiOneWorkflowGUI.ViewModels.Preferences
{
    internal class GeneralPreferencesViewModel : PreferencesTabItemGenericViewModel
    {
        private string _selectedLanguage;

        public GeneralPreferencesViewModel(MultiOneWorkflowCore.WorkflowStorage storage) : base(storage)
        {
            _selectedLanguage = storage.SelectedLanguage;
            // Taken from the settings file rather than from storage, and written back only to the
            // settings file.
            StartMaximized = WorkflowSettingsManager.Settings.StartMaximized; //Different than the other settings...
        }

        public string SelectedLanguage
        {
            get
            {
                return _selectedLanguage;
            }
            set
            {
                if (_selectedLanguage != value)
                {
                    _selectedLanguage = value;
                    // RestartRequired follows the difference from the stored language. For
                    // example, with storage at "en-US", choosing "de-DE" gives true and switching
                    // back to "en-US" gives false again.
                    RestartRequired = Storage.SelectedLanguage != SelectedLanguage;
                }
            }
        }

        public bool StartMaximized { get; set; }

        public Dictionary<string, string> SupportedLanguages
        {
            get
            {
                // A new dictionary is built on each read with four fixed entries from
                // NonLocalizableStrings; a duplicate key would make the initializer throw
                // ArgumentException.
                var supportedLanguages = new Dictionary<string, string>
                {
                    {NonLocalizableStrings.PreferencesViewModel_Languages_Chinese, NonLocalizableStrings.PreferencesViewModel_Languages_Chinese_Culture},
                    {NonLocalizableStrings.PreferencesViewModel_Languages_English, NonLocalizableStrings.PreferencesViewModel_Languages_English_Culture},
                    {NonLocalizableStrings.PreferencesViewModel_Languages_German, NonLocalizableStrings.PreferencesViewModel_Languages_German_Culture},
                    {NonLocalizableStrings.PreferencesViewModel_Languages_Spanish, NonLocalizableStrings.PreferencesViewModel_Languages_Spanish_Culture}
                };

                return supportedLanguages;
            }
        }

        internal override void StorePreferences()
        {
            Storage.SelectedLanguage = SelectedLanguage;
            WorkflowSettingsManager.Settings.SelectedLanguage = SelectedLanguage;
            WorkflowSettingsManager.Settings.StartMaximized = StartMaximized;
        }
    }
}
