/*
 * Starts the WPF application and wires it to a background workflow executor. The constructor
 * applies the saved culture, creates the file logger and the license and privileges objects, and
 * logs license and system details. It then fills the shared WorkflowStorage from saved settings in
 * a fixed order. Each loading step catches WorkflowConfiguratorException and records it on the
 * configuration as invalid with its message instead of throwing. OnStartup checks the trial period
 * and activation before the main window is shown and the first executor starts. Each executor's
 * Done event creates and starts a replacement until a Shutdown reason arrives or the window
 * closes.
 */
namespace MultiOneWorkflowGUI
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;

    using ActivitiesExecutor;

    using Activities;

    using Logging;
    using MultiOneWorkflowCore;
    using MultiOneWorkflowCore.Factories;
    using MultiOneWorkflowGUI.Models;
    using MultiOneWorkflowGUI.Resources;
    using MultiOneWorkflowGUI.Services;
    using MultiOneWorkflowGUI.Services.Views;
    using MultiOneWorkflowGUI.ViewModels;
    using MultiOneWorkflowGUI.Views;

    using ZentevikWidgets;

    using PrivilegesWrapper;

    using Utility;

    using MessageBox = ZentevikWidgets.ZentevikMessageBox;

    /// <summary>
    ///  Application class.
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// The default logging.
        /// </summary>
        private readonly ILogging _log;
        
        /// <summary>
        /// Provides access to all the data that are needed to create or run a workflow.
        /// </summary>
        private readonly WorkflowStorage _storage;

        /// <summary>
        /// Provides functionality to select a file via a browsing window for workflows.
        /// </summary>
        private readonly IFileSystemService _fileSystemService;

        /// <summary>
        /// Provides functionality to scan a barcode for workflows.
        /// </summary>
        private readonly IScanningService _scanningService;

        /// <summary>
        /// The privileges interface.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Defines the main view.
        /// </summary>
        private readonly MainView _view;

        /// <summary>
        /// Workflow executor.
        /// </summary>
        private WorkflowExecutor _executor;

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App()
        {
            // for Alt-Tab to switch active window, resolve also F10 is pressed by user
            CoreCompatibilityPreferences.IsAltKeyRequiredInAccessKeyDefaultScope = true;

            const bool ARTIFICIAL_START = false;
            // Gives the UI thread a fixed name, distinct from the "ExecutorThread" name used in
            // ExecutorStart.
            Thread.CurrentThread.Name = "MainThread";

            // The culture is set before InitializeComponent, so resources loaded from then on use
            // the selected language; a null or empty setting keeps the system culture, and a name
            // the CultureInfo constructor does not recognise throws and aborts construction.
            var language = WorkflowSettingsManager.Settings.SelectedLanguage;
            if (!string.IsNullOrEmpty(language))
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                Thread.CurrentThread.CurrentCulture = new CultureInfo(language);
            }

            // The main window is created here but only shown in RunMainView, once licensing and
            // activation have passed.
            this.InitializeComponent();
            this._view = new MainView();

            // Enable logging
            var logFilePath = System.IO.Path.Combine(AssemblyInfo.GetApplicationDataPathWithApplicationSpecificHash(), "MultiOneWorkFlowGUI-rolling-log.txt");
            // A single file-log target is registered, placed under the application-specific data
            // folder.
            this._log = LoggerFactory.CreateLogger("MultiOne Workflow log", new List<Tuple<LogType, string>> { new Tuple<LogType, string>(LogType.FileLog, logFilePath) }, true);

            // Called before the privileges wrapper is created and queried below.
            WorkflowLicenseFactory.CreateLicense();

            this._privileges = new PrivilegesInterfaceWrapper();

            if (!ARTIFICIAL_START)
            {
                var licenseDetails = this._privileges.GetDisplayableLicenseDetails();
                // Each key/value pair is appended as "Key: Value. ", so two pairs A=1 and B=2 give
                // "A: 1. B: 2. "; an empty collection gives an empty string.
                var licenseDetailsString = licenseDetails.Aggregate(string.Empty, (currentString, keyValuePair) => currentString + string.Format("{0}: {1}. ", keyValuePair.Key, keyValuePair.Value));
                this._log.Info(licenseDetailsString);

                var displayablePrivileges = this._privileges.GetDisplayablePrivileges();
                var displayablePrivilegesString = displayablePrivileges.Aggregate(string.Empty, (currentString, keyValuePair) => currentString + string.Format("{0}: {1}. ", keyValuePair.Key, keyValuePair.Value));
                this._log.Info(string.Format("Privileges: {0}", displayablePrivilegesString));

                // The code is fetched once to test for content and again to log it; nothing is
                // logged when it is null or empty.
                if (!string.IsNullOrEmpty(this._privileges.GetDisplayableBackdoorCode()))
                {
                    this._log.Info(string.Format("Additional privileges: {0}", this._privileges.GetDisplayableBackdoorCode()));
                }
            }

            this._log.Info(WorkflowUtility.GetVersion());
            this._log.Info(SystemInfo.FullSystemInfo);

            this._storage = new WorkflowStorageFactory().GetWorkflowStorage();
            // Carries the settings manager's load-failure flag into storage alongside the rest of
            // the configuration.
            this._storage.UserPreferencesLoadFailure = WorkflowSettingsManager.HasLoadFailure;

            // Each stored flag overrides the storage value independently and only when it has a
            // value.
            if (WorkflowSettingsManager.Settings.UseLocalPreferences.HasValue)
            {
                this._storage.UseLocalPreferences = WorkflowSettingsManager.Settings.UseLocalPreferences.Value;
            }

            if (WorkflowSettingsManager.Settings.UseWorkflowConfig.HasValue)
            {
                this._storage.UseWorkflowConfigFile = WorkflowSettingsManager.Settings.UseWorkflowConfig.Value;
            }

            // Backwards compatibility
            if (!WorkflowSettingsManager.Settings.UseLocalPreferences.HasValue &&
                !WorkflowSettingsManager.Settings.UseWorkflowConfig.HasValue)
            {
                // When neither flag was ever saved, the source is inferred from the old location
                // setting: for example a non-empty path such as "C:\wf.xml" selects the
                // configuration file, and an empty one selects local preferences.
                if (!string.IsNullOrEmpty(WorkflowSettingsManager.Settings.WorkflowConfigurationFileLocation))
                {
                    this._storage.UseWorkflowConfigFile = true;
                    this._storage.UseLocalPreferences = false;
                }
                else
                {
                    this._storage.UseWorkflowConfigFile = false;
                    this._storage.UseLocalPreferences = true;
                }
            }

            // The location must be in storage before LoadWorkflowConfiguration reads it back from
            // there.
            this.LocateWorkflowConfigurationFileLocation();
            this.LoadWorkflowConfiguration();
            this._storage.CheckUniqueId = WorkflowSettingsManager.Settings.CheckUniqueId;
            this._storage.DisplayFeatures = WorkflowSettingsManager.Settings.DisplayFeatures;
            this._storage.ConfigurationMode = WorkflowSettingsManager.Settings.ConfigurationMode;
            // Supported devices and scheduler are only loaded for a valid configuration; a failure
            // in either also marks the configuration invalid.
            if (this._storage.WorkflowConfiguration.IsValid)
            {
                this.LocateSupportedDevicesFileLocation();
                this.LoadSupportedDevicesFile();

                this.LocateSchedulerFileLocation();
                this.LoadSchedulerFile();
            }

            // These run whatever the validity, and every step writes ErrorMessage on failure, so
            // when several steps fail the message of the last failing one is kept.
            this.SetupLabelPrinting();
            this.CheckBarcodeReadingFeaturesFilesLocation();

            // Falls back to the English culture constant when no language was saved.
            this._storage.SelectedLanguage = string.IsNullOrEmpty(WorkflowSettingsManager.Settings.SelectedLanguage)
                                                 ? NonLocalizableStrings.PreferencesViewModel_Languages_English_Culture
                                                 : WorkflowSettingsManager.Settings.SelectedLanguage;

            this.SetupDataLogging();

            // The handler calls Restart on _executor, which is only assigned in RunMainView, so
            // this event must not be raised before the main view has started.
            this._storage.WorkflowConfigurationChanged += this.StorageOnWorkflowConfigurationChanged;

            // Both services are created before OnStartup runs and are passed into the factories
            // and view model in RunMainView.
            this._fileSystemService = new FileSelectionService();
            this._scanningService = new BarcodeScanningService();
        }

        /// <summary>
        /// Enables startup validation.
        /// </summary>
        /// <param name="e">
        /// Arguments that are sent with the start up.
        /// </param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // When the GetTimeBomb check is off, startup goes straight to activation; when it is
            // on, startup only continues inside the trial period.
            if (AssemblyInfo.GetTimeBomb())
            {
                // Check if the current date is less than the first date.
                // In this case this means that we are in trial period.
                if (AssemblyInfo.WithinTrialPeriod())
                {
                    this.RunMainViewAfterActivation();
                    // The warning is logged only after RunMainViewAfterActivation returns, which
                    // includes any time spent in the modal activation dialog.
                    this._log.Info(string.Format(NonLocalizableStrings.App_TrialPeriodWarning, AssemblyInfo.EndOfTrialPeriod().ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    // An expired trial logs a fatal entry, tells the user, sets the process exit
                    // code to -1 and shuts down, returning before base.OnStartup runs.
                    var message = string.Format(NonLocalizableStrings.App_TrialPeriodExpired, AssemblyInfo.EndOfTrialPeriod().ToString(CultureInfo.InvariantCulture));

                    this._log.Fatal(message, null, null);
                    MessageBox.Show(message);
                    Environment.ExitCode = -1;
                    Current.Shutdown();
                    return;
                }
            }
            else
            {
                this.RunMainViewAfterActivation();
            }
            base.OnStartup(e);
        }

        /// <summary>
        /// Locate the workflow configuration file.
        /// </summary>
        private void LocateWorkflowConfigurationFileLocation()
        {
            // The path is copied as stored; nothing here checks that it exists or is non-empty.
            var workflowFileLocation = WorkflowSettingsManager.Settings.WorkflowConfigurationFileLocation;
            this._storage.WorkflowConfigurationFileLocation = workflowFileLocation;
        }


        /// <summary>
        /// Locate the supported devices file.
        /// </summary>
        private void LocateSupportedDevicesFileLocation()
        {
            var supportedDevicesFileLocation = WorkflowSettingsManager.Settings.SupportedDevicesFileLocation;
            this._storage.SupportedDevicesFileLocation = supportedDevicesFileLocation;
        }

        /// <summary>
        /// Locate the scheduler file.
        /// </summary>
        private void LocateSchedulerFileLocation()
        {
            var schedulerFileLocation = WorkflowSettingsManager.Settings.SchedulerFileLocation;
            this._storage.SchedulerFileLocation = schedulerFileLocation;
        }

        /// <summary>
        /// Loads the workflow configuration by walking the tree from the main configuration node down by depth first into every node.
        /// </summary>
        private void LoadWorkflowConfiguration()
        {
            try
            {
                // The configuration file wins when both flags are true; when neither is true the
                // configuration is left untouched but is still validated below.
                if (this._storage.UseWorkflowConfigFile)
                {
                    WorkflowConfigurator.ConfigureStorageByWorkflowConfigurationFile(this._storage, this._storage.WorkflowConfigurationFileLocation);
                }
                else if (this._storage.UseLocalPreferences)
                {
                    // With local preferences there is no file to check, so mandatory fields are
                    // declared present and the DALI options are copied straight from settings.
                    this._storage.WorkflowConfiguration.AllMandatoryFieldsProvided = true;
                    this._storage.WorkflowConfiguration.CheckDeviceModel = WorkflowSettingsManager.Settings.CheckDeviceModel;
                    this._storage.WorkflowConfiguration.WriteAndVerify = WorkflowSettingsManager.Settings.DaliVerify;
                    this._storage.WorkflowConfiguration.IdentifyAlways = WorkflowSettingsManager.Settings.DaliIdentifyAlways;
                    this._storage.WorkflowConfiguration.MultipleDeviceConfiguring = WorkflowSettingsManager.Settings.DaliMultipleDevice;
                    this._storage.WorkflowConfiguration.CheckDevicePresent = WorkflowSettingsManager.Settings.DaliCheckDevicePresent;
                    this._storage.WorkflowConfiguration.CommissionAll = WorkflowSettingsManager.Settings.DaliCommissionAll;
                    this._storage.WorkflowConfiguration.DaliFactoryNew = WorkflowSettingsManager.Settings.DaliFactoryNew;
                }

                // The validator is picked by the storage's communication type and runs for either
                // source; only WorkflowConfiguratorException is caught, so any other exception
                // propagates to the constructor or the Done handler.
                var workflowValidator = WorkflowFileValidatorStrategy.GetWorkflowFileValidator(this._storage.CommunicationType);
                workflowValidator.ValidateWorkflowFileForProtocol(this._storage.WorkflowConfiguration);
            }
            catch (WorkflowConfiguratorException ex)
            {
                this._storage.WorkflowConfiguration.IsValid = false;
                this._storage.WorkflowConfiguration.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Setups the label printing functionality.
        /// </summary>
        private void SetupLabelPrinting()
        {
            try
            {
                // Label data settings are applied before printer settings; if the first call
                // throws, the second is skipped.
                WorkflowConfigurator.ConfigureStorageByLabelDataSettings(
                    this._storage,
                    WorkflowSettingsManager.Settings.LabelDataEnabled,
                    WorkflowSettingsManager.Settings.LabelDataLocation,
                    WorkflowSettingsManager.Settings.LabelPrintingSpecificData,
                    WorkflowSettingsManager.Settings.LabelPrintingIncludeUniqueIdOfDevice);

                WorkflowConfigurator.ConfigureStorageByLabelDataPrintingSettings(
                    this._storage,
                    WorkflowSettingsManager.Settings.LabelPrintingEnablePrinter,
                    WorkflowSettingsManager.Settings.LabelPrintingSelectedPrinter,
                    WorkflowSettingsManager.Settings.LabelPrintingSelectedLabel);
            }
            catch (WorkflowConfiguratorException ex)
            {
                this._storage.WorkflowConfiguration.IsValid = false;
                this._storage.WorkflowConfiguration.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Check the file locations of the features for barcode reading mode.
        /// </summary>
        private void CheckBarcodeReadingFeaturesFilesLocation()
        {
            try
            {
                // Passes the feature-file selection mode and features folder to the configurator,
                // which stores them.
                WorkflowConfigurator.ConfigureStorageByBarcodeReadingSettings(
                    this._storage,
                    WorkflowSettingsManager.Settings.FeatureFileSelectionMode,
                    WorkflowSettingsManager.Settings.BarcodeReadingFeaturesFilesLocation);
            }
            catch (WorkflowConfiguratorException ex)
            {
                this._storage.WorkflowConfiguration.IsValid = false;
                this._storage.WorkflowConfiguration.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Setups the data logging.
        /// </summary>
        private void SetupDataLogging()
        {
            try
            {
                // All five data-logging settings are handed over in one call, so a failure leaves
                // the whole group unapplied from here.
                WorkflowConfigurator.ConfigureStorageByDataLoggingSettings(
                    this._storage,
                    WorkflowSettingsManager.Settings.DataLoggingEnabled,
                    WorkflowSettingsManager.Settings.DataLoggingFileLocation,
                    WorkflowSettingsManager.Settings.DataLoggingFileGenerationFrequency,
                    WorkflowSettingsManager.Settings.DataLoggingReadDevicePropertiesEnabled,
                    WorkflowSettingsManager.Settings.DataLoggingUseCustomData);
            }
            catch (WorkflowConfiguratorException ex)
            {
                this._storage.WorkflowConfiguration.IsValid = false;
                this._storage.WorkflowConfiguration.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Load the supported devices file, parse available devices and save the list into data storage.
        /// </summary>
        private void LoadSupportedDevicesFile()
        {
            try
            {
                // Reads the file from the location set by LocateSupportedDevicesFileLocation, so
                // that method must run first.
                WorkflowConfigurator.ConfigureStorageBySupportedDevicesFile(this._storage, this._storage.SupportedDevicesFileLocation);
            }
            catch (WorkflowConfiguratorException ex)
            {
                this._storage.WorkflowConfiguration.IsValid = false;
                this._storage.WorkflowConfiguration.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Loads the scheduler file, checks if it has whole day and week operations and stores this information into data storage.
        /// </summary>
        private void LoadSchedulerFile()
        {
            try
            {
                // Reads the file from the location set by LocateSchedulerFileLocation, so that
                // method must run first.
                WorkflowConfigurator.ConfigureStorageBySchedulerFile(this._storage, this._storage.SchedulerFileLocation, false);
            }
            catch (WorkflowConfiguratorException ex)
            {
                this._storage.WorkflowConfiguration.IsValid = false;
                this._storage.WorkflowConfiguration.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Opens up the main window after activation has been successful.
        /// </summary>
        private void RunMainViewAfterActivation()
        {
            // The genuine check only runs when already activated, because of short-circuit
            // evaluation; it can show an invalid-key message box.
            if (this._privileges.IsActivated && this.GenuineCheckSucceeded())
            {
                this.RunMainView();
            }
            else
            {
                // The activation dialog is modal, so the same checks below see whatever the user
                // changed in it; failing them again ends the application without showing the main
                // window.
                this.RunActivationView();
                if (this._privileges.IsActivated && this.GenuineCheckSucceeded())
                {
                    this.RunMainView();
                }
                else
                {
                    Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// Opens up the main view and main view model.
        /// </summary>
        private void RunMainView()
        {
            // The wizard page factory is built first because the main page factory wraps it; both
            // share the same storage and scanning service as the view model.
            var wizardPageViewFactory = new WizardPageViewFactory(this._storage, this._fileSystemService, this._scanningService);
            var mainPageViewFactory = new MainPageViewFactory(this._storage, wizardPageViewFactory, this._scanningService);
            var mainViewModel = new MainViewModel(this._storage, this._fileSystemService, mainPageViewFactory, this._privileges);
            // A restart request from the view model ends this process and launches a new one.
            mainViewModel.RestartRequired += this.ViewModelOnRestartRequired;

            // Attach events to releavnt views.
            var binding = new InputBinding(mainViewModel.ShowUserManualCommand, new KeyGesture(Key.F1));
            // F1 on the main window opens the user manual through the view model's command.
            this._view.InputBindings.Add(binding);

            // File errors raised by the view model are shown as message boxes owned by the main
            // window.
            mainViewModel.FileExceptionHappened += this._view.ShowMessageBox;

            // Link view model to view.
            this._view.DataContext = mainViewModel;

            // Closing the window stops the executor and shuts the application down.
            this._view.Closing += this.ViewOnClosing;

            // Show View
            Current.MainWindow = this._view;
            this._view.MainViewModel = mainViewModel;
            this._view.Show();
            // The first executor is created with startup set to true, after the window is visible,
            // and runs on its own thread.
            this.CreateExecutor(true, ExecutionDone.Stop);
            this.ExecutorStart();
        }

        /// <summary>
        /// Create executor.
        /// </summary>
        /// <param name="startup">True on startup, false otherwise.</param>
        /// <param name="executionDone">Execution done parameter.</param>
        private void CreateExecutor(bool startup = false, ExecutionDone executionDone = ExecutionDone.Stop)
        {
            // The old executor's handlers are detached so a replaced executor can no longer reach
            // this App through Done or LoggableEvent.
            if (this._executor != null)
            {
                this._executor.Done -= this.ExecutorOnDone;
                this._executor.LoggableEvent -= this.LoggableEventHandler;
            }

            // The factory chooses the executor from the storage, the startup flag and the reason
            // the previous run ended.
            this._executor = new WorkflowExecutorFactory().GetExecutor(this._storage, startup, executionDone);
            this._executor.Done += this.ExecutorOnDone;
            this._executor.LoggableEvent += this.LoggableEventHandler;
        }

        /// <summary>
        /// Executor done callback.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="eventArgs">Arguments that are clicked with the button.</param>
        private void ExecutorOnDone(object sender, ExecutorDoneEventArgs eventArgs)
        {
            // Changed local settings rebuild the configuration before a fresh executor starts; any
            // other reason except Shutdown just starts a new executor with that reason, and
            // Shutdown ends the chain.
            if (eventArgs.ExectionDoneReason == ExecutionDone.LocalSettingsChanged)
            {
                // Detaching here and again in CreateExecutor is harmless, since removing a handler
                // that is not attached has no effect.
                this._executor.Done -= this.ExecutorOnDone;
                this._executor.LoggableEvent -= this.LoggableEventHandler;

                // The storage step is reset to DeviceInitializeAuto before the reload and before
                // the replacement executor is created.
                this._storage.CurrentStep = Step.DeviceInitializeAuto;

                // The configuration is reloaded from the location already in storage; unlike the
                // constructor, label printing, barcode features and data logging are also skipped
                // when it is invalid.
                this.LoadWorkflowConfiguration();
                if (this._storage.WorkflowConfiguration.IsValid)
                {
                    this.LocateSupportedDevicesFileLocation();
                    this.LoadSupportedDevicesFile();

                    this.SetupLabelPrinting();

                    this.CheckBarcodeReadingFeaturesFilesLocation();

                    this.LocateSchedulerFileLocation();
                    this.LoadSchedulerFile();

                    this.SetupDataLogging();
                }

                // The new executor always gets Stop as its reason, not the LocalSettingsChanged
                // reason that triggered the reload.
                this.CreateExecutor(false, ExecutionDone.Stop);
                this.ExecutorStart();
            }
            else if (eventArgs.ExectionDoneReason != ExecutionDone.Shutdown)
            {
                this.CreateExecutor(false, eventArgs.ExectionDoneReason);
                this.ExecutorStart();
            }
        }

        /// <summary>
        /// Start executor.
        /// </summary>
        private void ExecutorStart()
        {
            // Start runs off the UI thread, on a thread named "ExecutorThread", so the call
            // returns straight away.
            Threading.ThreadedExecution(
                () =>
                    {
                        this._executor.Start();
                        },
                "ExecutorThread");
        }

        /// <summary>
        /// Storage event arguments.
        /// </summary>
        private void StorageOnWorkflowConfigurationChanged(object sender, EventArgs eventArgs)
        {
            // Any change to the workflow configuration in storage restarts the current executor.
            this.ExecutorRestart();
        }

        /// <summary>
        /// Restart executor.
        /// </summary>
        private void ExecutorRestart()
        {
            this._executor.Restart();
        }

        /// <summary>
        /// Stop executor.
        /// </summary>
        private void ExecutorStop()
        {
            this._executor.Shutdown();
        }

        /// <summary>
        /// Restart requested eventing eventig.
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="eventArgs">Arguments that are sent with restart request.</param>
        private void ViewModelOnRestartRequired(object sender, EventArgs eventArgs)
        {
            // Shuts the WPF application down, then Windows Forms' Application.Restart launches a
            // new instance of the program.
            Current.Shutdown();
            System.Windows.Forms.Application.Restart();
        }

        /// <summary>
        /// Opens the activation view
        /// </summary>
        private void RunActivationView()
        {
            // The three error and confirmation events are shown as message boxes owned by the
            // activation window; ShowDialog blocks until it closes, which lets the caller check
            // activation again afterwards.
            var activationViewModel = new ActivationViewModel(this._privileges, true);
            var activationView = new ActivationView { DataContext = activationViewModel };
            activationViewModel.ErrorInPrivilegesInitHappened += activationView.ShowMessageBox;
            activationViewModel.RequireDeactivateWindow += activationView.ShowMessageBox;
            activationViewModel.ErrorInDeactivationHappened += activationView.ShowMessageBox;

            activationView.ShowDialog();
        }

        /// <summary>
        /// Validates the license
        /// </summary>
        /// <returns>
        /// True if validation ok, false otherwise.
        /// </returns>
        private bool GenuineCheckSucceeded()
        {
            // Failed shows the invalid-key message and returns false; Ok and both
            // server-connection failures return true, so an unreachable server does not block use;
            // any other result returns false without a message.
            switch (this._privileges.IsLicenseGenuine(false))
            {
                case LicenseGenuineResult.Failed:
                    MessageBox.Show(NonLocalizableStrings.App_KeyInvalidError, NonLocalizableStrings.App_KeyInvalidErrorTitle);
                    break;
                case LicenseGenuineResult.Ok:
                case LicenseGenuineResult.ConnectionToTheServerFailed:
                case LicenseGenuineResult.ConnectionToTheServerFailedWaitFiveHours:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Main window close event.
        /// </summary>
        private void ViewOnClosing(object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            // The executor is told to shut down before the application exits; the close is never
            // cancelled.
            this.ExecutorStop();
            Current.Shutdown();
        }

        /// <summary>
        /// Forwards executor events to the application log as "TimeStamp: Message.", for example
        /// "12:00:01: Device found."; only Error and Info levels are written, other levels are
        /// dropped.
        /// </summary>
        private void LoggableEventHandler(object sender, LoggableEventArgs e)
        {
            if (e.Level == LoggableEventArgs.Levels.Error)
            {
                this._log.Error(string.Format("{0}: {1}.", e.TimeStamp, e.Message), null);
            }
            else if (e.Level == LoggableEventArgs.Levels.Info)
            {
                this._log.Info(string.Format("{0}: {1}.", e.TimeStamp, e.Message));
            }
        }
    }
}
