// Stand-in for the outside library "MultiOneWorkflowCore": the workflow core. It holds the shared
// workflow state (WorkflowStorage), reads and checks the configuration files and preferences into
// it (WorkflowConfigurator, WorkflowFileValidatorStrategy), connects to the device communication
// layer stand-in (CommunicationManager), reads label data files and draws label previews, and
// creates the storage and the workflow engine stand-in (Factories).
namespace MultiOneWorkflowCore
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;

    using Activities;

    using CommLayerInterface;

    using FeaturesHandler;
    using FeaturesHandler.Activity;

    /// <summary>
    /// The steps of the workflow. <see cref="DeviceInitializeAuto" /> (0) is the step before the workflow starts.
    /// </summary>
    public enum Step
    {
        /// <summary>The workflow is being (re)initialised.</summary>
        DeviceInitializeAuto,
        /// <summary>Asks for label data specific to the device.</summary>
        AddSpecificLabelData,
        /// <summary>Applies a DSI address update.</summary>
        ApplyDsiAddressUpdate,
        /// <summary>Runs a batch.</summary>
        Batch,
        /// <summary>The device presence check failed.</summary>
        CheckDevicePresentError,
        /// <summary>Checks that devices are present.</summary>
        CheckDevicesPresent,
        /// <summary>Checks that the device database is up to date.</summary>
        CheckingIfDatabaseIsUpToDate,
        /// <summary>Several features failed.</summary>
        CombinedFeatureFailure,
        /// <summary>The workflow configuration is invalid.</summary>
        ConfigFileError,
        /// <summary>The connection to the interface failed.</summary>
        ConnectionError,
        /// <summary>Selects the protocol and connection.</summary>
        ControlCenter,
        /// <summary>The feature data could not be converted.</summary>
        ConvertFeatureDataError,
        /// <summary>Writing the data log failed.</summary>
        DataLoggingError,
        /// <summary>The device database failed.</summary>
        DatabaseError,
        /// <summary>Designs a batch.</summary>
        DesigningBatch,
        /// <summary>The device does not match the device info of the feature file.</summary>
        DeviceInfoMismatchError,
        /// <summary>The device is not supported.</summary>
        DeviceNotSupported,
        /// <summary>Done; waits for the next device.</summary>
        DoneAndWaitForDevice,
        /// <summary>Done; waits for the device to leave.</summary>
        DoneAndWaitForDeviceLeave,
        /// <summary>The factory link failed.</summary>
        EcoFactoryLinkError,
        /// <summary>Asks for the batch size.</summary>
        EnterBatchSize,
        /// <summary>Exports internal files.</summary>
        ExportingInternalFiles,
        /// <summary>Features of the file do not match the device.</summary>
        FeatureMismatchError,
        /// <summary>Reading a feature failed.</summary>
        FeatureReadError,
        /// <summary>The chosen file could not be read.</summary>
        FileError,
        /// <summary>The batch is complete.</summary>
        FinishBatch,
        /// <summary>The workflow has finished.</summary>
        Finished,
        /// <summary>The device has been programmed.</summary>
        FinishedProgramming,
        /// <summary>The device has been programmed after a wait.</summary>
        FinishedProgrammingAfterWait,
        /// <summary>Finishing the communication failed.</summary>
        FinishingCommunicationError,
        /// <summary>Generates and exports label data.</summary>
        GeneratingExportingLabelData,
        /// <summary>Label data could not be produced.</summary>
        GenericLabelDataError,
        /// <summary>Identification found a short address collision.</summary>
        IdentificationErrorCollisionOnShortAddress,
        /// <summary>Identification found several devices.</summary>
        IdentificationErrorMultipleDevices,
        /// <summary>Identification found no device.</summary>
        IdentificationErrorNoDevices,
        /// <summary>Identification is resetting short addresses.</summary>
        IdentificationErrorResettingShortAddresses,
        /// <summary>Identification found an unsupported device.</summary>
        IdentificationErrorUnsupportedDevice,
        /// <summary>Identifies the device.</summary>
        Identify,
        /// <summary>The label data entered is invalid.</summary>
        LabelDataUserInputError,
        /// <summary>Asks for the feature file.</summary>
        OpenFile,
        /// <summary>The device password failed.</summary>
        OwpPasswordFailure,
        /// <summary>Prepares the system.</summary>
        PrepareSystem,
        /// <summary>The printer module failed.</summary>
        PrinterModuleError,
        /// <summary>Printing the label failed.</summary>
        PrintingLabel,
        /// <summary>Programming failed.</summary>
        ProgramError,
        /// <summary>Programming failed.</summary>
        ProgramFailed,
        /// <summary>Programming failed: the feature data does not match the device.</summary>
        ProgramFailedFeatureMismatch,
        /// <summary>Programming failed while finishing the communication.</summary>
        ProgramFailedFinishingComm,
        /// <summary>Programs the device.</summary>
        Programming,
        /// <summary>The project failed.</summary>
        ProjectError,
        /// <summary>Reads the device info.</summary>
        ReadDeviceInfo,
        /// <summary>Reads the feature data.</summary>
        ReadingFeatureData,
        /// <summary>Executes the schedule.</summary>
        RunSchedulerError,
        /// <summary>The scheduler file could not be read.</summary>
        SchedulerFileError,
        /// <summary>A system error happened.</summary>
        SystemError,
        /// <summary>Traceability failed.</summary>
        TraceabilityError,
        /// <summary>The unique id check of the device failed.</summary>
        UniqueDeviceIdCheckFailed,
        /// <summary>The policy update failed.</summary>
        UpdatingPolicy,
        /// <summary>Verifies the written data.</summary>
        VerifyData,
        /// <summary>Verification failed.</summary>
        VerifyFailed,
        /// <summary>Waits for and identifies the device.</summary>
        WaitForDevice,
        /// <summary>Waits for a key press.</summary>
        WaitForKeyPress,
        /// <summary>Waits for a new device.</summary>
        WaitForNewDevice,
        /// <summary>Waits until the operator has connected a device.</summary>
        WaitingForConnectedDevice,
        /// <summary>Works on the device.</summary>
        Work,
        /// <summary>Runs the workflow.</summary>
        Workflow
    }

    /// <summary>
    /// How often a new data logging file is started.
    /// </summary>
    public enum DataLoggingFileGenerationFrequency
    {
        /// <summary>One file per device.</summary>
        PerDevice,
        /// <summary>One file per batch.</summary>
        PerBatch,
        /// <summary>One file per day.</summary>
        PerDay,
        /// <summary>One file per week.</summary>
        PerWeek,
        /// <summary>One file per month.</summary>
        PerMonth
    }

    /// <summary>
    /// How many devices one workflow pass configures.
    /// </summary>
    public enum DeviceConfigurationMode
    {
        /// <summary>Device after device without limit.</summary>
        Unlimited,
        /// <summary>One device per pass.</summary>
        SingleShot,
        /// <summary>A batch of a given size.</summary>
        Batch,
        /// <summary>Download.</summary>
        Download
    }

    /// <summary>
    /// The kind of file chosen for the configuration.
    /// </summary>
    public enum DeviceConfigurationType
    {
        /// <summary>No file chosen.</summary>
        None,
        /// <summary>A feature file (.xml).</summary>
        SingleDeviceConfiguratorFile,
        /// <summary>A scheduler file (.mos).</summary>
        BatchSchedulerFile,
        /// <summary>The chosen file has no usable kind.</summary>
        ConfigurationAborted
    }

    /// <summary>
    /// The exit code of the last failure.
    /// </summary>
    public enum ExitCode
    {
        /// <summary>No failure.</summary>
        None,
        /// <summary>A parameter (such as a scanned file name) was wrong.</summary>
        ParameterError
    }

    /// <summary>
    /// How the feature file is chosen. The manual and the barcode way each have several names.
    /// </summary>
    public enum FeatureFileSelectionMode
    {
        /// <summary>Chosen in a file dialog.</summary>
        SimpleDialog,
        /// <summary>Chosen by scanning a barcode.</summary>
        Barcode,
        /// <summary>Same as <see cref="SimpleDialog" />.</summary>
        ManualPicking = SimpleDialog,
        /// <summary>Same as <see cref="Barcode" />.</summary>
        ScanFile = Barcode,
        /// <summary>Same as <see cref="Barcode" />.</summary>
        SingleFromBarcode = Barcode
    }

    /// <summary>
    /// Asks the operator for a file.
    /// </summary>
    public interface IFileSystemService
    {
        /// <summary>
        /// Asks for a file location.
        /// </summary>
        /// <param name="defaultPath">The folder to start in.</param>
        /// <param name="filter">The file filter.</param>
        /// <returns>The chosen path, or null when cancelled.</returns>
        string GetFileLocation(string defaultPath, string filter);
    }

    /// <summary>
    /// Checks a workflow configuration against a protocol.
    /// </summary>
    public interface IWorkflowFileValidator
    {
        /// <summary>
        /// Checks the configuration; on success it is marked valid.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <exception cref="WorkflowConfiguratorException">The configuration is not usable with the protocol.</exception>
        void ValidateWorkflowFileForProtocol(WorkflowConfiguration configuration);
    }

    /// <summary>
    /// A configuration step failed; the message says why.
    /// </summary>
    public class WorkflowConfiguratorException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowConfiguratorException" /> class.
        /// </summary>
        /// <param name="message">The readable message.</param>
        /// <param name="innerException">The cause, may be null.</param>
        public WorkflowConfiguratorException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The workflow options. Changing one of the seven flags tells the owning storage.
    /// </summary>
    public class WorkflowConfiguration
    {
        private bool _checkDeviceModel;
        private bool _writeAndVerify;
        private bool _identifyAlways;
        private bool _multipleDeviceConfiguring;
        private bool _checkDevicePresent;
        private bool _commissionAll;
        private bool _daliFactoryNew;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowConfiguration" /> class: valid, all flags off.
        /// </summary>
        public WorkflowConfiguration()
        {
            this.IsValid = true;
            this.ErrorMessage = string.Empty;
            this.AllMandatoryFieldsProvided = true;
        }

        /// <summary>
        /// Raised when one of the flags changes its value.
        /// </summary>
        internal event EventHandler FlagChanged;

        /// <summary>
        /// Gets or sets a value indicating whether the configuration can be used.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets the reason why the configuration cannot be used.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether every flag was given a value.
        /// </summary>
        public bool AllMandatoryFieldsProvided { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the device model is checked against the feature file.
        /// </summary>
        public bool CheckDeviceModel
        {
            get { return this._checkDeviceModel; }
            set { this.SetFlag(ref this._checkDeviceModel, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether written data is verified.
        /// </summary>
        public bool WriteAndVerify
        {
            get { return this._writeAndVerify; }
            set { this.SetFlag(ref this._writeAndVerify, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether every device is identified (DALI only).
        /// </summary>
        public bool IdentifyAlways
        {
            get { return this._identifyAlways; }
            set { this.SetFlag(ref this._identifyAlways, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether several devices are configured at once (DALI only).
        /// </summary>
        public bool MultipleDeviceConfiguring
        {
            get { return this._multipleDeviceConfiguring; }
            set { this.SetFlag(ref this._multipleDeviceConfiguring, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether device presence is checked (DALI only).
        /// </summary>
        public bool CheckDevicePresent
        {
            get { return this._checkDevicePresent; }
            set { this.SetFlag(ref this._checkDevicePresent, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether all devices are commissioned (DALI only).
        /// </summary>
        public bool CommissionAll
        {
            get { return this._commissionAll; }
            set { this.SetFlag(ref this._commissionAll, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether devices are reset to factory new (DALI only).
        /// </summary>
        public bool DaliFactoryNew
        {
            get { return this._daliFactoryNew; }
            set { this.SetFlag(ref this._daliFactoryNew, value); }
        }

        /// <summary>
        /// Sets a flag and raises <see cref="FlagChanged" /> when its value changes.
        /// </summary>
        private void SetFlag(ref bool field, bool value)
        {
            if (field == value)
            {
                return;
            }

            field = value;
            this.FlagChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The state shared by the program and the workflow engine.
    /// </summary>
    public class WorkflowStorage
    {
        private readonly object _userActionLock = new object();
        private readonly AutoResetEvent _userActionSet = new AutoResetEvent(false);
        private UserAction _userAction = UserAction.None;
        private Step _currentStep = Step.DeviceInitializeAuto;
        private string _guiMessage = string.Empty;
        private bool _useLocalPreferences = true;
        private bool _useWorkflowConfigFile;
        private string _workflowConfigurationFileLocation = string.Empty;
        private CommunicationManager _communicationManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowStorage" /> class with defaults:
        /// a valid configuration from local preferences, DALI, unlimited mode, file dialog, batch size 1.
        /// </summary>
        public WorkflowStorage()
        {
            this.WorkflowConfiguration = new WorkflowConfiguration();
            this.WorkflowConfiguration.FlagChanged += (sender, args) => this.RaiseWorkflowConfigurationChanged();
            this.CommunicationType = CommType.Dali;
            this.ConfigurationMode = DeviceConfigurationMode.Unlimited;
            this.ConfigurationType = DeviceConfigurationType.None;
            this.FeatureFileSelectionMode = FeatureFileSelectionMode.SimpleDialog;
            this.DataLoggingFileGenerationFrequency = DataLoggingFileGenerationFrequency.PerDay;
            this.SelectedLanguage = string.Empty;
            this.SupportedDevicesFileLocation = string.Empty;
            this.SchedulerFileLocation = string.Empty;
            this.SelectedInterface = string.Empty;
            this.SelectedPort = string.Empty;
            this.FileLocation = string.Empty;
            this.SingleShotSchedulerFileLocation = string.Empty;
            this.BarcodeReadingFeaturesFilesLocation = string.Empty;
            this.SpecificLabelDataValue1 = string.Empty;
            this.SpecificLabelDataValue2 = string.Empty;
            this.DataLoggingBatchFileName = string.Empty;
            this.DataLoggingFileLocation = string.Empty;
            this.LabelDataLocation = string.Empty;
            this.LabelPrintingSelectedPrinter = string.Empty;
            this.LabelPrintingSelectedLabel = string.Empty;
            this.BatchSize = 1;
            this.FirstTimeOrBatchCanceled = true;
            this.ReadDevice = new ReadDeviceData();
            this.UnmappedFeatures = new List<UnmappedFeatureInfo>();
            this.FeaturesWrittenToDevice = new List<IFeatureInfo>();
        }

        /// <summary>
        /// Raised when <see cref="CurrentStep" /> or <see cref="GuiMessage" /> changes.
        /// </summary>
        public event EventHandler StorageChangedEvent;

        /// <summary>
        /// Raised when <see cref="CommunicationManager" /> is set.
        /// </summary>
        public event EventHandler CommunicationManagerChangedEvent;

        /// <summary>
        /// Raised when the configuration source or a configuration flag changes its value.
        /// </summary>
        public event EventHandler WorkflowConfigurationChanged;

        #region Workflow state

        /// <summary>
        /// Gets or sets the current step; a change raises <see cref="StorageChangedEvent" />.
        /// </summary>
        public Step CurrentStep
        {
            get
            {
                return this._currentStep;
            }

            set
            {
                if (this._currentStep == value)
                {
                    return;
                }

                this._currentStep = value;

                // An answer belongs to the page of this step: one given before the step is shown is dropped here,
                // not when the engine starts waiting, so a quick answer to the new page is kept.
                this._userActionSet.Reset();
                this.StorageChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the message shown with the current step; a change raises <see cref="StorageChangedEvent" />.
        /// </summary>
        public string GuiMessage
        {
            get
            {
                return this._guiMessage;
            }

            set
            {
                if (this._guiMessage == value)
                {
                    return;
                }

                this._guiMessage = value;
                this.StorageChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the step (by name, as <see cref="SetCurrentStep" /> takes it) and the message together:
        /// the message is set first, then the step.
        /// </summary>
        public Tuple<string, string> StepAndGuiMessage
        {
            get
            {
                return new Tuple<string, string>(this.CurrentStep.ToString(), this.GuiMessage);
            }

            set
            {
                this.GuiMessage = value.Item2;
                this.SetCurrentStep(value.Item1);
            }
        }

        /// <summary>
        /// Gets or sets the answer of the operator; setting it wakes <see cref="WaitForUserAction" />.
        /// </summary>
        public UserAction UserAction
        {
            get
            {
                lock (this._userActionLock)
                {
                    return this._userAction;
                }
            }

            set
            {
                lock (this._userActionLock)
                {
                    this._userAction = value;
                }

                this._userActionSet.Set();
            }
        }

        /// <summary>
        /// Gets or sets the exit code of the last failure.
        /// </summary>
        public ExitCode LastExitCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is the first pass or the batch was cancelled.
        /// </summary>
        public bool FirstTimeOrBatchCanceled { get; set; }

        #endregion

        #region Configuration

        /// <summary>
        /// Gets the workflow options.
        /// </summary>
        public WorkflowConfiguration WorkflowConfiguration { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the preferences could not be loaded.
        /// </summary>
        public bool UserPreferencesLoadFailure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the options come from the local preferences;
        /// a change raises <see cref="WorkflowConfigurationChanged" />.
        /// </summary>
        public bool UseLocalPreferences
        {
            get
            {
                return this._useLocalPreferences;
            }

            set
            {
                if (this._useLocalPreferences != value)
                {
                    this._useLocalPreferences = value;
                    this.RaiseWorkflowConfigurationChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the options come from the workflow configuration file;
        /// a change raises <see cref="WorkflowConfigurationChanged" />.
        /// </summary>
        public bool UseWorkflowConfigFile
        {
            get
            {
                return this._useWorkflowConfigFile;
            }

            set
            {
                if (this._useWorkflowConfigFile != value)
                {
                    this._useWorkflowConfigFile = value;
                    this.RaiseWorkflowConfigurationChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the workflow configuration file (null is kept as empty);
        /// a change raises <see cref="WorkflowConfigurationChanged" />.
        /// </summary>
        public string WorkflowConfigurationFileLocation
        {
            get
            {
                return this._workflowConfigurationFileLocation;
            }

            set
            {
                var location = value ?? string.Empty;
                if (this._workflowConfigurationFileLocation != location)
                {
                    this._workflowConfigurationFileLocation = location;
                    this.RaiseWorkflowConfigurationChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the unique id of each device is checked.
        /// </summary>
        public bool CheckUniqueId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the written features are displayed.
        /// </summary>
        public bool DisplayFeatures { get; set; }

        /// <summary>
        /// Gets or sets how many devices a pass configures.
        /// </summary>
        public DeviceConfigurationMode ConfigurationMode { get; set; }

        /// <summary>
        /// Gets or sets the culture name of the chosen language.
        /// </summary>
        public string SelectedLanguage { get; set; }

        /// <summary>
        /// Gets or sets the supported devices file (empty: no restriction).
        /// </summary>
        public string SupportedDevicesFileLocation { get; set; }

        /// <summary>
        /// Gets or sets the names of the supported devices; null means every device is supported.
        /// </summary>
        public List<string> SupportedDevices { get; set; }

        /// <summary>
        /// Gets or sets the scheduler file written to every device (empty: none).
        /// </summary>
        public string SchedulerFileLocation { get; set; }

        /// <summary>
        /// Gets or sets how the feature file is chosen.
        /// </summary>
        public FeatureFileSelectionMode FeatureFileSelectionMode { get; set; }

        /// <summary>
        /// Gets or sets the folder the scanned feature file names are relative to.
        /// </summary>
        public string BarcodeReadingFeaturesFilesLocation { get; set; }

        #endregion

        #region Communication

        /// <summary>
        /// Gets or sets the protocol.
        /// </summary>
        public CommType CommunicationType { get; set; }

        /// <summary>
        /// Gets or sets the interface name.
        /// </summary>
        public string SelectedInterface { get; set; }

        /// <summary>
        /// Gets or sets the port name.
        /// </summary>
        public string SelectedPort { get; set; }

        /// <summary>
        /// Gets or sets the communication manager; setting it raises <see cref="CommunicationManagerChangedEvent" />.
        /// </summary>
        public CommunicationManager CommunicationManager
        {
            get
            {
                return this._communicationManager;
            }

            set
            {
                this._communicationManager = value;
                this.CommunicationManagerChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Chosen file and device data

        /// <summary>
        /// Gets or sets the kind of the chosen file.
        /// </summary>
        public DeviceConfigurationType ConfigurationType { get; set; }

        /// <summary>
        /// Gets or sets the chosen feature file.
        /// </summary>
        public string FileLocation { get; set; }

        /// <summary>
        /// Gets or sets the scheduler file chosen for a single-shot pass.
        /// </summary>
        public string SingleShotSchedulerFileLocation { get; set; }

        /// <summary>
        /// Gets or sets the content of the chosen feature file (null before it is read).
        /// </summary>
        public FeatureConfigFileData FeatureConfigFileData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the feature file holds device info.
        /// </summary>
        public bool DeviceInfoInFile { get; set; }

        /// <summary>
        /// Gets or sets the features read from the device.
        /// </summary>
        public ReadDeviceData ReadDevice { get; set; }

        /// <summary>
        /// Gets or sets the features of the file that the device does not have.
        /// </summary>
        public List<UnmappedFeatureInfo> UnmappedFeatures { get; set; }

        /// <summary>
        /// Gets or sets the features written to the current device.
        /// </summary>
        public List<IFeatureInfo> FeaturesWrittenToDevice { get; set; }

        /// <summary>
        /// Gets or sets the batch size.
        /// </summary>
        public int BatchSize { get; set; }

        /// <summary>
        /// Gets or sets the number of devices done in the batch.
        /// </summary>
        public int BatchProgress { get; set; }

        #endregion

        #region Data logging and label data

        /// <summary>
        /// Gets or sets a value indicating whether data logging is on.
        /// </summary>
        public bool DataLoggingEnabled { get; set; }

        /// <summary>
        /// Gets or sets the data logging folder.
        /// </summary>
        public string DataLoggingFileLocation { get; set; }

        /// <summary>
        /// Gets or sets how often a new data logging file is started.
        /// </summary>
        public DataLoggingFileGenerationFrequency DataLoggingFileGenerationFrequency { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether device properties are read for the data log.
        /// </summary>
        public bool DataLoggingReadDevicePropertiesEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the specific (operator entered) data is logged.
        /// </summary>
        public bool DataLoggingSpecificData { get; set; }

        /// <summary>
        /// Gets or sets the data logging file of the current batch.
        /// </summary>
        public string DataLoggingBatchFileName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether label data files are written.
        /// </summary>
        public bool LabelDataEnabled { get; set; }

        /// <summary>
        /// Gets or sets the label data folder.
        /// </summary>
        public string LabelDataLocation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the operator enters specific label data.
        /// </summary>
        public bool LabelPrintingSpecificData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the device's unique id goes into the label data.
        /// </summary>
        public bool LabelPrintingIncludeUniqueIdOfDevice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether labels are printed.
        /// </summary>
        public bool LabelPrintingEnablePrinter { get; set; }

        /// <summary>
        /// Gets or sets the label printer.
        /// </summary>
        public string LabelPrintingSelectedPrinter { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string LabelPrintingSelectedLabel { get; set; }

        /// <summary>
        /// Gets or sets the first specific label data value.
        /// </summary>
        public string SpecificLabelDataValue1 { get; set; }

        /// <summary>
        /// Gets or sets the second specific label data value.
        /// </summary>
        public string SpecificLabelDataValue2 { get; set; }

        #endregion

        /// <summary>
        /// Sets the current step by name. The open-file activity's
        /// <see cref="OpenFileActivityStep.ShowReadingStatus" /> is shown as <see cref="Step.FileError" />.
        /// </summary>
        /// <param name="name">The name of a <see cref="Step" /> or of an <see cref="OpenFileActivityStep" />.</param>
        public void SetCurrentStep(string name)
        {
            this.CurrentStep = name == OpenFileActivityStep.ShowReadingStatus.ToString()
                                   ? Step.FileError
                                   : (Step)Enum.Parse(typeof(Step), name);
        }

        /// <summary>
        /// Blocks until <see cref="UserAction" /> is set for the current step, or until <paramref name="abort" /> is signalled.
        /// </summary>
        /// <param name="abort">Ends the wait when signalled; may be null.</param>
        /// <returns>The action set, or <see cref="Activities.UserAction.None" /> when aborted.</returns>
        public UserAction WaitForUserAction(WaitHandle abort)
        {
            if (abort == null)
            {
                this._userActionSet.WaitOne();
                return this.UserAction;
            }

            return WaitHandle.WaitAny(new[] { abort, this._userActionSet }) == 0 ? UserAction.None : this.UserAction;
        }

        /// <summary>
        /// Raises <see cref="WorkflowConfigurationChanged" />.
        /// </summary>
        private void RaiseWorkflowConfigurationChanged()
        {
            this.WorkflowConfigurationChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The content of a feature file.
    /// </summary>
    public class FeatureConfigFileData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureConfigFileData" /> class.
        /// </summary>
        public FeatureConfigFileData()
        {
            this.Features = new List<ConfigFileFeature>();
        }

        /// <summary>
        /// Gets or sets the features in file order.
        /// </summary>
        public List<ConfigFileFeature> Features { get; set; }

        /// <summary>
        /// Gets or sets the device info; null when the file has none.
        /// </summary>
        public ConfigFileDeviceInfo DeviceInfo { get; set; }
    }

    /// <summary>
    /// One feature of a feature file.
    /// </summary>
    public class ConfigFileFeature : IFeatureInfo
    {
        /// <inheritdoc />
        public int FeatureId { get; set; }

        /// <inheritdoc />
        public string ShortName { get; set; }

        /// <inheritdoc />
        public string LongName { get; set; }

        /// <inheritdoc />
        public string Value { get; set; }
    }

    /// <summary>
    /// The device a feature file is meant for.
    /// </summary>
    public class ConfigFileDeviceInfo
    {
        /// <summary>
        /// Gets or sets the device (model) name.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the device version.
        /// </summary>
        public string DeviceVersion { get; set; }
    }

    /// <summary>
    /// The features read from a device.
    /// </summary>
    public class ReadDeviceData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadDeviceData" /> class.
        /// </summary>
        public ReadDeviceData()
        {
            this.Features = new List<ReadDeviceFeature>();
        }

        /// <summary>
        /// Gets or sets the features read.
        /// </summary>
        public List<ReadDeviceFeature> Features { get; set; }
    }

    /// <summary>
    /// One feature read from a device.
    /// </summary>
    public class ReadDeviceFeature
    {
        /// <summary>
        /// Gets or sets the feature id.
        /// </summary>
        public int FeatureId { get; set; }

        /// <summary>
        /// Gets or sets the extension that tells instances of the feature apart.
        /// </summary>
        public string FeatureIdExtension { get; set; }

        /// <summary>
        /// Gets or sets the value read.
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// A feature of the file that the device does not have.
    /// </summary>
    public class UnmappedFeatureInfo
    {
        /// <summary>
        /// Gets or sets the view data of the feature.
        /// </summary>
        public UnmappedFeatureViewModel ViewModel { get; set; }

        /// <summary>
        /// Gets or sets the settings of the feature.
        /// </summary>
        public UnmappedFeatureSettings FeatureSettings { get; set; }

        /// <summary>
        /// Gets or sets the feature.
        /// </summary>
        public UnmappedFeature Feature { get; set; }
    }

    /// <summary>
    /// The feature of an <see cref="UnmappedFeatureInfo" />.
    /// </summary>
    public class UnmappedFeature
    {
        /// <summary>
        /// Gets or sets the long name.
        /// </summary>
        public string LongName { get; set; }
    }

    /// <summary>
    /// The settings of an <see cref="UnmappedFeatureInfo" />.
    /// </summary>
    public class UnmappedFeatureSettings
    {
        /// <summary>
        /// Gets or sets the extension that tells instances of the feature apart.
        /// </summary>
        public string FeatureIdExtension { get; set; }
    }

    /// <summary>
    /// The view data of an <see cref="UnmappedFeatureInfo" />.
    /// </summary>
    public class UnmappedFeatureViewModel
    {
        /// <summary>
        /// Gets or sets the feature id.
        /// </summary>
        public int FeatureId { get; set; }
    }

    /// <summary>
    /// Connects the workflow to the interfaces of the communication layer.
    /// </summary>
    public class CommunicationManager
    {
        private readonly VirtualDaliHandler _daliHandler = new VirtualDaliHandler();

        /// <summary>
        /// Raised when <see cref="CurrentCommType" /> changes.
        /// </summary>
        public event EventHandler CommunicationTypeChanged;

        /// <summary>
        /// Gets the protocol connected last (None before the first switch).
        /// </summary>
        public CommType CurrentCommType { get; private set; }

        /// <summary>
        /// Gets the protocols whose interface is present.
        /// </summary>
        /// <returns>The protocols.</returns>
        public List<CommType> GetConnectedInterfaces()
        {
            return new List<CommType> { CommType.Dali };
        }

        /// <summary>
        /// Gets the handler of a protocol's interface.
        /// </summary>
        /// <param name="type">The protocol.</param>
        /// <returns>The handler, or null when the protocol has no interface.</returns>
        public ICommHandler GetCommunicationHandler(CommType type)
        {
            return type == CommType.Dali ? this._daliHandler : null;
        }

        /// <summary>
        /// Gets the settings to connect with: the saved ones when their protocol is present, else DALI
        /// through its interface and the first port (null when the machine has no port).
        /// </summary>
        /// <param name="saved">The saved protocol, interface and port; may be null.</param>
        /// <returns>The protocol, interface and port.</returns>
        public Tuple<CommType, string, string> GetConnectionSettings(Tuple<CommType, string, string> saved)
        {
            if (saved != null && this.GetConnectedInterfaces().Contains(saved.Item1))
            {
                return saved;
            }

            return new Tuple<CommType, string, string>(CommType.Dali, this._daliHandler.InterfaceName, this._daliHandler.GetConnectedPorts().FirstOrDefault());
        }

        /// <summary>
        /// Connects the protocol's interface through the port; raises <see cref="CommunicationTypeChanged" />
        /// when the protocol changes.
        /// </summary>
        /// <param name="type">The protocol.</param>
        /// <param name="selectedInterface">The interface name.</param>
        /// <param name="port">The port name.</param>
        /// <exception cref="ArgumentException">The protocol has no interface.</exception>
        public void SwitchConnection(CommType type, string selectedInterface, string port)
        {
            if (type != CommType.Dali)
            {
                throw new ArgumentException(string.Format("No interface for the protocol {0} is present.", type), "type");
            }

            this._daliHandler.Connect(selectedInterface, port);
            if (this.CurrentCommType != type)
            {
                this.CurrentCommType = type;
                this.CommunicationTypeChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Reads configuration files and preferences into the storage. Every failure is a
    /// <see cref="WorkflowConfiguratorException" />.
    /// </summary>
    public static class WorkflowConfigurator
    {
        /// <summary>
        /// The flags of a workflow configuration file, by name.
        /// </summary>
        private static readonly Dictionary<string, Action<WorkflowConfiguration, bool>> Flags =
            new Dictionary<string, Action<WorkflowConfiguration, bool>>(StringComparer.OrdinalIgnoreCase)
                {
                    { "CheckDeviceModel", (c, v) => c.CheckDeviceModel = v },
                    { "WriteAndVerify", (c, v) => c.WriteAndVerify = v },
                    { "IdentifyAlways", (c, v) => c.IdentifyAlways = v },
                    { "MultipleDeviceConfiguring", (c, v) => c.MultipleDeviceConfiguring = v },
                    { "CheckDevicePresent", (c, v) => c.CheckDevicePresent = v },
                    { "CommissionAll", (c, v) => c.CommissionAll = v },
                    { "DaliFactoryNew", (c, v) => c.DaliFactoryNew = v }
                };

        /// <summary>
        /// Reads a workflow configuration file (lines <c>Name=true|false</c>) into the storage's configuration.
        /// A flag the file leaves out is off and <see cref="WorkflowConfiguration.AllMandatoryFieldsProvided" /> is false.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="path">The file.</param>
        public static void ConfigureStorageByWorkflowConfigurationFile(WorkflowStorage storage, string path)
        {
            var values = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            var lines = ReadAllLines(path, "workflow configuration file");
            for (var i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }

                var parts = lines[i].Split(new[] { '=' }, 2);
                bool value;
                if (parts.Length != 2 || !Flags.ContainsKey(parts[0].Trim()) || !bool.TryParse(parts[1].Trim(), out value))
                {
                    throw new WorkflowConfiguratorException(string.Format(
                        "Line {0} of the workflow configuration file '{1}' is not of the form Name=true or Name=false with Name one of {2}: '{3}'",
                        i + 1,
                        path,
                        string.Join(", ", Flags.Keys),
                        lines[i]));
                }

                values[parts[0].Trim()] = value;
            }

            foreach (var flag in Flags)
            {
                bool value;
                flag.Value(storage.WorkflowConfiguration, values.TryGetValue(flag.Key, out value) && value);
            }

            storage.WorkflowConfiguration.AllMandatoryFieldsProvided = values.Count == Flags.Count;
        }

        /// <summary>
        /// Reads the supported devices file (<c>&lt;SupportedDevices&gt;&lt;Device Name="..."/&gt;...</c>) into
        /// <see cref="WorkflowStorage.SupportedDevices" />; an empty path means no restriction (null).
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="path">The file; may be empty.</param>
        public static void ConfigureStorageBySupportedDevicesFile(WorkflowStorage storage, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                storage.SupportedDevices = null;
                return;
            }

            var text = string.Join(Environment.NewLine, ReadAllLines(path, "supported devices file"));
            XElement root;
            try
            {
                root = XDocument.Parse(text).Root;
            }
            catch (XmlException ex)
            {
                throw new WorkflowConfiguratorException(string.Format("The supported devices file '{0}' is not valid XML: {1}", path, ex.Message), ex);
            }

            var names = root.Name.LocalName == "SupportedDevices"
                            ? root.Elements("Device").Select(device => (string)device.Attribute("Name")).ToList()
                            : null;
            if (names == null || names.Any(string.IsNullOrWhiteSpace))
            {
                throw new WorkflowConfiguratorException(string.Format(
                    "The supported devices file '{0}' must hold a SupportedDevices element with Device elements that each have a Name.",
                    path));
            }

            storage.SupportedDevices = names;
        }

        /// <summary>
        /// Checks that the scheduler file can be read and stores its location. An empty path means no scheduler file.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="path">The file; may be empty.</param>
        /// <param name="singleShot">True: the file was chosen for a single-shot pass
        /// (<see cref="WorkflowStorage.SingleShotSchedulerFileLocation" />); false: it is written to every device
        /// (<see cref="WorkflowStorage.SchedulerFileLocation" />).</param>
        public static void ConfigureStorageBySchedulerFile(WorkflowStorage storage, string path, bool singleShot)
        {
            var location = path ?? string.Empty;
            if (location.Length > 0)
            {
                ReadAllLines(location, "scheduler file");
            }

            if (singleShot)
            {
                storage.SingleShotSchedulerFileLocation = location;
            }
            else
            {
                storage.SchedulerFileLocation = location;
            }
        }

        /// <summary>
        /// Stores the label data settings. When label data is on, its folder must exist or be creatable.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="enabled">Whether label data files are written.</param>
        /// <param name="location">The label data folder.</param>
        /// <param name="specificData">Whether the operator enters specific label data.</param>
        /// <param name="includeUniqueId">Whether the device's unique id goes into the label data.</param>
        public static void ConfigureStorageByLabelDataSettings(WorkflowStorage storage, bool enabled, string location, bool specificData, bool includeUniqueId)
        {
            if (enabled)
            {
                EnsureFolder(location, "label data");
            }

            storage.LabelDataEnabled = enabled;
            storage.LabelDataLocation = location ?? string.Empty;
            storage.LabelPrintingSpecificData = specificData;
            storage.LabelPrintingIncludeUniqueIdOfDevice = includeUniqueId;
        }

        /// <summary>
        /// Stores the label printing settings. When printing is on, a printer must be chosen.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="enablePrinter">Whether labels are printed.</param>
        /// <param name="printer">The printer.</param>
        /// <param name="label">The label.</param>
        public static void ConfigureStorageByLabelDataPrintingSettings(WorkflowStorage storage, bool enablePrinter, string printer, string label)
        {
            if (enablePrinter && string.IsNullOrEmpty(printer))
            {
                throw new WorkflowConfiguratorException("Label printing is on, but no label printer is chosen.");
            }

            storage.LabelPrintingEnablePrinter = enablePrinter;
            storage.LabelPrintingSelectedPrinter = printer ?? string.Empty;
            storage.LabelPrintingSelectedLabel = label ?? string.Empty;
        }

        /// <summary>
        /// Stores the feature file selection settings. Barcode reading needs an existing folder.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="mode">How the feature file is chosen.</param>
        /// <param name="location">The folder scanned names are relative to.</param>
        public static void ConfigureStorageByBarcodeReadingSettings(WorkflowStorage storage, FeatureFileSelectionMode mode, string location)
        {
            if (mode == FeatureFileSelectionMode.Barcode && (string.IsNullOrEmpty(location) || !Directory.Exists(location)))
            {
                throw new WorkflowConfiguratorException(string.Format("The feature files folder for barcode reading '{0}' does not exist.", location));
            }

            storage.FeatureFileSelectionMode = mode;
            storage.BarcodeReadingFeaturesFilesLocation = location ?? string.Empty;
        }

        /// <summary>
        /// Stores the data logging settings. When data logging is on, its folder must exist or be creatable.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="enabled">Whether data logging is on.</param>
        /// <param name="location">The data logging folder.</param>
        /// <param name="frequency">How often a new file is started.</param>
        /// <param name="readDeviceProperties">Whether device properties are read for the log.</param>
        /// <param name="specificData">Whether the specific data is logged.</param>
        public static void ConfigureStorageByDataLoggingSettings(WorkflowStorage storage, bool enabled, string location, DataLoggingFileGenerationFrequency frequency, bool readDeviceProperties, bool specificData)
        {
            if (enabled)
            {
                EnsureFolder(location, "data logging");
            }

            storage.DataLoggingEnabled = enabled;
            storage.DataLoggingFileLocation = location ?? string.Empty;
            storage.DataLoggingFileGenerationFrequency = frequency;
            storage.DataLoggingReadDevicePropertiesEnabled = readDeviceProperties;
            storage.DataLoggingSpecificData = specificData;
        }

        /// <summary>
        /// Reads all lines of a file; any failure becomes a <see cref="WorkflowConfiguratorException" />.
        /// </summary>
        private static string[] ReadAllLines(string path, string what)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw new WorkflowConfiguratorException(string.Format("The {0} '{1}' does not exist.", what, path));
            }

            try
            {
                return File.ReadAllLines(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                throw new WorkflowConfiguratorException(string.Format("The {0} '{1}' cannot be read: {2}", what, path, ex.Message), ex);
            }
        }

        /// <summary>
        /// Creates the folder when it is missing; any failure becomes a <see cref="WorkflowConfiguratorException" />.
        /// </summary>
        private static void EnsureFolder(string location, string what)
        {
            if (string.IsNullOrEmpty(location))
            {
                throw new WorkflowConfiguratorException(string.Format("The {0} is on, but no {0} folder is set.", what));
            }

            try
            {
                Directory.CreateDirectory(location);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                throw new WorkflowConfiguratorException(string.Format("The {0} folder '{1}' cannot be created: {2}", what, location, ex.Message), ex);
            }
        }
    }

    /// <summary>
    /// Gives the workflow configuration check of a protocol.
    /// </summary>
    public static class WorkflowFileValidatorStrategy
    {
        /// <summary>
        /// Gets the check for a protocol.
        /// </summary>
        /// <param name="type">The protocol.</param>
        /// <returns>The check.</returns>
        public static IWorkflowFileValidator GetWorkflowFileValidator(CommType type)
        {
            return new WorkflowFileValidator(type);
        }

        /// <summary>
        /// Checks that every flag was given and that only DALI uses the DALI-only flags.
        /// </summary>
        private class WorkflowFileValidator : IWorkflowFileValidator
        {
            private readonly CommType _type;

            /// <summary>
            /// Initializes a new instance of the <see cref="WorkflowFileValidator" /> class.
            /// </summary>
            public WorkflowFileValidator(CommType type)
            {
                this._type = type;
            }

            /// <inheritdoc />
            public void ValidateWorkflowFileForProtocol(WorkflowConfiguration configuration)
            {
                if (!configuration.AllMandatoryFieldsProvided)
                {
                    throw new WorkflowConfiguratorException(
                        "The workflow configuration must set each of CheckDeviceModel, WriteAndVerify, IdentifyAlways, MultipleDeviceConfiguring, CheckDevicePresent, CommissionAll and DaliFactoryNew.");
                }

                var daliOnly = new Dictionary<string, bool>
                    {
                        { "IdentifyAlways", configuration.IdentifyAlways },
                        { "MultipleDeviceConfiguring", configuration.MultipleDeviceConfiguring },
                        { "CheckDevicePresent", configuration.CheckDevicePresent },
                        { "CommissionAll", configuration.CommissionAll },
                        { "DaliFactoryNew", configuration.DaliFactoryNew }
                    }.Where(flag => flag.Value).Select(flag => flag.Key).ToList();
                if (this._type != CommType.Dali && daliOnly.Count > 0)
                {
                    throw new WorkflowConfiguratorException(string.Format(
                        "The workflow configuration turns on {0}, which the protocol {1} does not support.",
                        string.Join(", ", daliOnly),
                        this._type));
                }

                configuration.IsValid = true;
                configuration.ErrorMessage = string.Empty;
            }
        }
    }

    /// <summary>
    /// Information about the workflow core.
    /// </summary>
    public static class WorkflowUtility
    {
        /// <summary>
        /// Gets the version of the workflow core.
        /// </summary>
        /// <returns>The version text.</returns>
        public static string GetVersion()
        {
            return string.Format("Workflow core version {0}", typeof(WorkflowUtility).Assembly.GetName().Version);
        }
    }

    /// <summary>
    /// Reads label data.
    /// </summary>
    public static class LabelDataHandling
    {
        /// <summary>
        /// Reads the label data of a label from the file the label names (relative names are taken from
        /// the program folder). The file holds lines <c>key=value</c>; other lines are left out.
        /// </summary>
        /// <param name="label">The label (file name).</param>
        /// <returns>The key/value pairs in file order, or null when the file cannot be read.</returns>
        public static IList<KeyValuePair<string, string>> GetLabelDataFromResource(string label)
        {
            if (string.IsNullOrEmpty(label))
            {
                return null;
            }

            try
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, label);
                return File.ReadAllLines(path)
                    .Select(line => line.Split(new[] { '=' }, 2))
                    .Where(parts => parts.Length == 2)
                    .Select(parts => new KeyValuePair<string, string>(parts[0].Trim(), parts[1].Trim()))
                    .ToList();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Label printing.
    /// </summary>
    public static class LabelPrinters
    {
        /// <summary>
        /// Draws a preview of a label: one line <c>key: value</c> per label data item.
        /// </summary>
        /// <param name="labelData">The label data from <see cref="LabelDataHandling.GetLabelDataFromResource" />.</param>
        /// <returns>The preview, or null without label data.</returns>
        public static Image GetLabelPreview(IList<KeyValuePair<string, string>> labelData)
        {
            if (labelData == null)
            {
                return null;
            }

            const int Margin = 10;
            var lines = labelData.Select(item => string.Format("{0}: {1}", item.Key, item.Value)).ToList();
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                SizeF size;
                using (var probe = new Bitmap(1, 1))
                using (var measure = Graphics.FromImage(probe))
                {
                    size = lines.Count == 0 ? SizeF.Empty : measure.MeasureString(string.Join(Environment.NewLine, lines), font);
                }

                var bitmap = new Bitmap((int)Math.Ceiling(size.Width) + (2 * Margin), (int)Math.Ceiling(size.Height) + (2 * Margin));
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawRectangle(Pens.Black, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
                    graphics.DrawString(string.Join(Environment.NewLine, lines), font, Brushes.Black, Margin, Margin);
                }

                return bitmap;
            }
        }
    }
}

namespace MultiOneWorkflowCore.Factories
{
    using ActivitiesExecutor;

    /// <summary>
    /// Creates the workflow storage.
    /// </summary>
    public class WorkflowStorageFactory
    {
        /// <summary>
        /// Creates a storage with default values.
        /// </summary>
        /// <returns>The storage.</returns>
        public WorkflowStorage GetWorkflowStorage()
        {
            return new WorkflowStorage();
        }
    }

    /// <summary>
    /// Creates the workflow engine.
    /// </summary>
    public class WorkflowExecutorFactory
    {
        /// <summary>
        /// Creates an engine on the storage.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="startup">True for the first engine of the program.</param>
        /// <param name="previousReason">Why the previous engine ended.</param>
        /// <returns>The engine, not yet started.</returns>
        public WorkflowExecutor GetExecutor(WorkflowStorage storage, bool startup, ExecutionDone previousReason)
        {
            return new WorkflowExecutor(storage, startup, previousReason);
        }
    }

    /// <summary>
    /// Licence of the workflow core.
    /// </summary>
    public static class WorkflowLicenseFactory
    {
        /// <summary>
        /// Prepares the workflow core's licence. The stand-in core carries no licence of its own, so
        /// nothing is created; the program's licensing stays with the licensing layer.
        /// </summary>
        public static void CreateLicense()
        {
        }
    }
}
