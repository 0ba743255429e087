/*
 * Tests the Preferences dialog by driving PreferencesViewModel through its OK and Cancel commands,
 * then checking both the running WorkflowStorage and the settings file. WorkflowSettingsManager is
 * read through static members (Settings, HasLoadFailure), so each scenario body is a private
 * static method that SettingsSandbox runs in a new AppDomain. A second Run in another new domain
 * then sees only what a fresh program start would load from disk. The Dialog helper wires the view
 * model's events the way the main window does and records them as a space-separated trace such as
 * "restart close", and Set writes tab properties through reflection.
 */
namespace MultiOneWorkflowGUI.Tests
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml.Serialization;

    using Languages.Resources;

    using MultiOneWorkflowCore;
    using MultiOneWorkflowCore.Factories;

    using MultiOneWorkflowGUI.Models;
    using MultiOneWorkflowGUI.ViewModels;

    using Xunit;
    using Xunit.Sdk;

    /// <summary>
    /// The Preferences dialog (PreferencesViewModel as MainViewModel builds it) stores its six tabs in
    /// the running storage and in the settings file. Each test runs in fresh AppDomains with a settings folder
    /// of its own (see <see cref="SettingsSandbox"/>), so WorkflowSettingsManager loads anew.
    /// </summary>
    public class PreferencesTests
    {
        /// <summary>
        /// Two domains in order: the first edits every tab and saves, and the second starts with
        /// nothing in memory and must read the edited values back from the file.
        /// </summary>
        [Fact]
        public void Ok_StoresEveryTabInStorageAndInTheSettingsFile()
        {
            using (var sandbox = new SettingsSandbox())
            {
                sandbox.Run(typeof(PreferencesTests), nameof(EditEveryTabAndPressOk));
                sandbox.Run(typeof(PreferencesTests), nameof(FreshLoadGivesEditedValues));
            }
        }

        /// <summary>
        /// Covers both answers to the restart box. Only a confirmation stores the new language, in
        /// storage and in the file.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LanguageChange_AsksForRestart_AndStoresOnlyWhenConfirmed(bool confirm)
        {
            using (var sandbox = new SettingsSandbox())
            {
                sandbox.Run(typeof(PreferencesTests), nameof(ChangeLanguageAndAnswer), confirm);
            }
        }

        [Fact]
        public void Cancel_ClosesAndStoresNothing()
        {
            using (var sandbox = new SettingsSandbox())
            {
                sandbox.Run(typeof(PreferencesTests), nameof(EditAndCancel));
            }
        }

        /// <summary>
        /// The first domain meets a corrupt file and presses OK. The second domain must then load
        /// without failure, which proves that OK rewrote a readable file.
        /// </summary>
        [Fact]
        public void UnreadableSettingsFile_GivesDefaults_UntilOkSavesAgain()
        {
            using (var sandbox = new SettingsSandbox())
            {
                sandbox.Run(typeof(PreferencesTests), nameof(LoadUnreadableFileThenPressOk));
                sandbox.Run(typeof(PreferencesTests), nameof(FreshLoadSucceeds));
            }
        }

        /// <summary>
        /// In this case saving must fail, because the scenario puts a directory where the settings
        /// file belongs.
        /// </summary>
        [Fact]
        public void FailedSave_ReportsTheErrorAndStillCloses()
        {
            using (var sandbox = new SettingsSandbox())
            {
                sandbox.Run(typeof(PreferencesTests), nameof(PressOkWhenFileCannotBeWritten));
            }
        }

        private static void EditEveryTabAndPressOk()
        {
            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            // Label printing values are set on storage directly, not through a tab. The fresh load
            // later expects "Printer 1" and "Label 1" in the file, so OK must also save storage
            // values the dialog did not edit.
            storage.LabelPrintingEnablePrinter = true;
            storage.LabelPrintingSelectedPrinter = "Printer 1";
            storage.LabelPrintingSelectedLabel = "Label 1";
            var dialog = new Dialog(storage);
            Set(dialog.ViewModel.GeneralPreferencesViewModel, "StartMaximized", true);
            Set(dialog.ViewModel.FileLocationsPreferencesViewModel, "SchedulerFileLocation", "/data/schedule.mos");
            // UseLocalPreferences together with DaliVerify must reach storage as
            // WorkflowConfiguration.WriteAndVerify, which is checked below.
            Set(dialog.ViewModel.ConfigurationPreferencesViewModel, "UseLocalPreferences", true);
            Set(dialog.ViewModel.ConfigurationPreferencesViewModel, "DaliVerify", true);
            Set(dialog.ViewModel.LabelDataPreferencesViewModel, "LabelDataLocation", "/data/labels");
            // The tab's BarcodeReading flag set to true must appear in storage as
            // FeatureFileSelectionMode.Barcode.
            Set(dialog.ViewModel.BarcodeReadingPreferencesViewModel, "BarcodeReading", true);
            Set(dialog.ViewModel.DataLoggingPreferencesViewModel, "DataLoggingFileGenerationFrequency", DataLoggingFileGenerationFrequency.PerWeek);

            dialog.ViewModel.OkCommand.Execute(null);

            // Only close is raised: there was no save error, and with the language unchanged there
            // is no restart request.
            Assert.Equal("close", dialog.Events);
            Assert.Equal("/data/schedule.mos", storage.SchedulerFileLocation);
            Assert.True(storage.WorkflowConfiguration.WriteAndVerify);
            Assert.Equal("/data/labels", storage.LabelDataLocation);
            Assert.Equal("Printer 1", storage.LabelPrintingSelectedPrinter);
            Assert.Equal(FeatureFileSelectionMode.Barcode, storage.FeatureFileSelectionMode);
            Assert.Equal(DataLoggingFileGenerationFrequency.PerWeek, storage.DataLoggingFileGenerationFrequency);
            Assert.False(dialog.ViewModel.RestartRequired);
        }

        private static void FreshLoadGivesEditedValues()
        {
            // This runs in a new domain, so reading Settings here is the first load, taken from
            // the file the previous domain wrote.
            var settings = WorkflowSettingsManager.Settings;
            Assert.False(WorkflowSettingsManager.HasLoadFailure);
            Assert.True(settings.StartMaximized);
            Assert.Equal("/data/schedule.mos", settings.SchedulerFileLocation);
            Assert.True(settings.UseLocalPreferences);
            Assert.True(settings.DaliVerify);
            Assert.Equal("/data/labels", settings.LabelDataLocation);
            Assert.Equal("Printer 1", settings.LabelPrintingSelectedPrinter);
            Assert.Equal("Label 1", settings.LabelPrintingSelectedLabel);
            Assert.Equal(FeatureFileSelectionMode.Barcode, settings.FeatureFileSelectionMode);
            Assert.Equal(DataLoggingFileGenerationFrequency.PerWeek, settings.DataLoggingFileGenerationFrequency);
        }

        private static void ChangeLanguageAndAnswer(bool confirm)
        {
            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            // Storage starts at en-US, so choosing de-DE counts as a language change.
            storage.SelectedLanguage = "en-US";
            var dialog = new Dialog(storage);
            Set(dialog.ViewModel.GeneralPreferencesViewModel, "SelectedLanguage", "de-DE");

            dialog.ViewModel.OkCommand.Execute(null);

            // OK stops at the restart question. Nothing is stored yet, the dialog does not close
            // and no file is written.
            Assert.Equal("restart", dialog.Events);
            Assert.Equal(WorkflowStrings.PreferencesView_RestartDialog_Title, dialog.Restart.Title);
            // Buttons is read through reflection and compared by its name, so no button enum type
            // has to be named here.
            Assert.Equal("OKCancel", typeof(MessageBoxEventArgs).GetProperty("Buttons").GetValue(dialog.Restart).ToString());
            Assert.Equal("en-US", storage.SelectedLanguage);
            Assert.False(File.Exists(SettingsSandbox.SettingsFile));

            // The view shows an OK/Cancel box and hands its answer back (DialogResult.OK = 1, Cancel = 2).
            var handler = dialog.Restart.HandleResultDelegate;
            // The parameter type is taken from the delegate itself and the number is converted
            // with Enum.ToObject, so 1 or 2 becomes a value of whatever result enum the handler
            // expects. DynamicInvoke then calls the handler as the view would.
            handler.DynamicInvoke(Enum.ToObject(handler.Method.GetParameters()[0].ParameterType, confirm ? 1 : 2));

            Assert.Equal(confirm, dialog.ViewModel.RestartRequired);
            // On confirmation the view model goes on to save and close, giving "restart close". On
            // cancel the trace stays "restart" and storage keeps en-US.
            Assert.Equal(confirm ? "restart close" : "restart", dialog.Events);
            Assert.Equal(confirm ? "de-DE" : "en-US", storage.SelectedLanguage);
            Assert.Equal(confirm, File.Exists(SettingsSandbox.SettingsFile));
            if (confirm)
            {
                // The written file is deserialized directly, so this checks what is on disk, not
                // the in-memory settings.
                Assert.Equal("de-DE", ReadSettingsFile().SelectedLanguage);
            }
        }

        private static void EditAndCancel()
        {
            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            var dialog = new Dialog(storage);
            // Edits a storage-backed value and a settings-backed value, so the cancel is checked
            // against both stores.
            Set(dialog.ViewModel.DataLoggingPreferencesViewModel, "DataLoggingEnabled", true);
            Set(dialog.ViewModel.GeneralPreferencesViewModel, "StartMaximized", true);

            dialog.ViewModel.CancelCommand.Execute(null);

            Assert.Equal("close", dialog.Events);
            Assert.False(storage.DataLoggingEnabled);
            Assert.False(WorkflowSettingsManager.Settings.StartMaximized);
            Assert.False(File.Exists(SettingsSandbox.SettingsFile));
        }

        private static void LoadUnreadableFileThenPressOk()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsSandbox.SettingsFile));
            // Truncated XML with a non-boolean value, so the first settings load in this domain
            // fails.
            File.WriteAllText(SettingsSandbox.SettingsFile, "<WorkflowSettings><StartMaximized>perhaps");

            // As App.cs builds the storage.
            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            storage.UserPreferencesLoadFailure = WorkflowSettingsManager.HasLoadFailure;
            Assert.True(storage.UserPreferencesLoadFailure);
            // A failed load falls back to defaults: SimpleDialog selection and StartMaximized
            // false.
            Assert.Equal(FeatureFileSelectionMode.SimpleDialog, WorkflowSettingsManager.Settings.FeatureFileSelectionMode);
            Assert.False(WorkflowSettingsManager.Settings.StartMaximized);

            var dialog = new Dialog(storage);
            dialog.ViewModel.OkCommand.Execute(null);

            Assert.Equal("close", dialog.Events);
            // A successful save clears the load-failure flag the storage was given at start.
            Assert.False(storage.UserPreferencesLoadFailure);
        }

        private static void FreshLoadSucceeds()
        {
            Assert.False(WorkflowSettingsManager.HasLoadFailure);
        }

        private static void PressOkWhenFileCannotBeWritten()
        {
            // A folder where the settings file belongs: loading finds no file, saving cannot write it.
            Directory.CreateDirectory(SettingsSandbox.SettingsFile);
            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            // The flag is preset to true so the test can show that a failed save leaves it set.
            storage.UserPreferencesLoadFailure = true;
            var dialog = new Dialog(storage);
            Set(dialog.ViewModel.DataLoggingPreferencesViewModel, "DataLoggingEnabled", true);

            dialog.ViewModel.OkCommand.Execute(null);

            // The error is reported first and the dialog still closes, giving the trace "error
            // close".
            Assert.Equal("error close", dialog.Events);
            Assert.Equal(WorkflowStrings.PreferencesViewModel_Error, dialog.Error.Title);
            Assert.Equal(WorkflowStrings.PreferencesViewModel_Error_SavingPreferences, dialog.Error.Message);
            // The edit still reaches the running storage even though writing the file failed.
            Assert.True(storage.DataLoggingEnabled);
            Assert.True(storage.UserPreferencesLoadFailure);
        }

        private static WorkflowSettings ReadSettingsFile()
        {
            using (var stream = File.OpenRead(SettingsSandbox.SettingsFile))
            {
                return (WorkflowSettings)new XmlSerializer(typeof(WorkflowSettings)).Deserialize(stream);
            }
        }

        /// <summary>Sets a bound property of a tab view model (the tab classes are internal to the program).</summary>
        private static void Set(object tab, string property, object value)
        {
            // The property is looked up as public and instance on the runtime type of the tab
            // object.
            tab.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance).SetValue(tab, value);
        }

        /// <summary>
        /// The PreferencesViewModel with its events wired as MainViewModel.ShowPreferences wires them to the view;
        /// records what the view would have done.
        /// </summary>
        private sealed class Dialog
        {
            public Dialog(WorkflowStorage storage)
            {
                ViewModel = new PreferencesViewModel(storage);
                // Each handler appends its tag, and Trim drops the leading space left on the first
                // event. One event gives "close", and two give "error close" in the order they
                // were raised.
                ViewModel.SaveExceptionHappened += (s, e) => { Error = e; Events = (Events + " error").Trim(); };
                ViewModel.RequestRestart += (s, e) => { Restart = e; Events = (Events + " restart").Trim(); };
                ViewModel.RequestClose += (s, e) => Events = (Events + " close").Trim();
            }

            public PreferencesViewModel ViewModel { get; }

            public string Events { get; private set; } = string.Empty;

            public MessageBoxEventArgs Error { get; private set; }

            public MessageBoxEventArgs Restart { get; private set; }
        }
    }

    /// <summary>
    /// Runs test steps in fresh AppDomains whose settings folder (WorkflowSettings.xml under the application data
    /// path of Utility.AssemblyInfo, named after a hash of the program's path) belongs to one sandbox: the domains
    /// load the assemblies from the sandbox's own copy of the test folder. Removes the copy and the folder.
    /// </summary>
    internal sealed class SettingsSandbox : IDisposable
    {
        /// <summary>
        /// A new GUID per sandbox gives each sandbox its own copy folder, which the sandbox domains
        /// use as their application base.
        /// </summary>
        private readonly string _binPath = Path.Combine(Path.GetTempPath(), "SettingsSandbox_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Filled by Run from inside the sandbox domain, so Dispose can delete the settings folder
        /// that domain used. It stays null if Run never ran.
        /// </summary>
        private string _settingsFolder;

        public SettingsSandbox()
        {
            Directory.CreateDirectory(_binPath);
            // Only the top-level files of the test's base directory are copied. Subfolders are
            // not.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(_binPath, Path.GetFileName(file)));
            }
        }

        /// <summary>The settings file of the running domain.</summary>
        public static string SettingsFile => Path.Combine(Utility.AssemblyInfo.GetApplicationDataPathWithApplicationSpecificHash(), "WorkflowSettings.xml");

        /// <summary>Runs a static method of a test class in a fresh domain; a failure there fails the test here.</summary>
        public object Run(Type type, string method, params object[] args)
        {
            // A copy of this domain's setup with only ApplicationBase changed, so the new domain
            // loads the copied assemblies, and the settings path computed there points to this
            // sandbox's folder.
            var setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ApplicationBase = _binPath;
            var domain = AppDomain.CreateDomain("SettingsSandbox", null, setup);
            try
            {
                // Runner derives from MarshalByRefObject, so this proxy's calls run inside the
                // sandbox domain. Only strings and the args and result objects cross the domain
                // boundary.
                var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                // Every run in one sandbox uses the same application base, so re-reading this on
                // each run gives the same folder.
                _settingsFolder = runner.SettingsFolder;
                object result;
                var failure = runner.Run(type.FullName, method, args, out result);
                // A failure comes back as text, not as an exception object. Rethrowing it as
                // XunitException fails the outer test with the sandbox's message and stack trace.
                if (failure != null)
                {
                    throw new XunitException(failure);
                }

                return result;
            }
            finally
            {
                // Unloading discards the domain with its static settings state, so the next Run
                // starts from the file alone.
                AppDomain.Unload(domain);
            }
        }

        public void Dispose()
        {
            // Deletes the settings folder first and then the copy, skipping any folder that is
            // null or already gone.
            foreach (var folder in new[] { _settingsFolder, _binPath })
            {
                if (folder != null && Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>Lives in the sandbox domain.</summary>
        internal sealed class Runner : MarshalByRefObject
        {
            public string SettingsFolder => Utility.AssemblyInfo.GetApplicationDataPathWithApplicationSpecificHash();

            public string Run(string type, string method, object[] args, out object result)
            {
                result = null;
                try
                {
                    // Finds the static non-public method by name in the test assembly as loaded in
                    // this domain. A lookup failure is not caught here and propagates to the
                    // caller.
                    var info = typeof(Runner).Assembly.GetType(type).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static);
                    result = info.Invoke(null, args);
                    return null;
                }
                catch (TargetInvocationException ex)
                {
                    // A failed assertion reaches here wrapped by Invoke. The inner exception's
                    // text is returned, and null means success.
                    return ex.InnerException.ToString();
                }
            }
        }
    }
}
