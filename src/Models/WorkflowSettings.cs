namespace MultiOneWorkflowGUI.Models
{
    using CommLayerInterface;

    using MultiOneWorkflowCore;

    /// <summary>
    /// The persisted user preferences. Stored as XML by <see cref="WorkflowSettingsManager"/>, so every
    /// member is a public read/write property and the class has a parameterless constructor.
    /// </summary>
    public class WorkflowSettings
    {
        #region General

        /// <summary>
        /// Gets or sets the culture name of the user interface language, e.g. "en-US"; empty for the system language.
        /// </summary>
        public string SelectedLanguage { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether the main window starts maximized.
        /// </summary>
        public bool StartMaximized { get; set; }

        #endregion

        #region Connection

        /// <summary>
        /// Gets or sets the protocol chosen in the connection settings; <see cref="CommType.None"/> when never chosen.
        /// </summary>
        public CommType SelectedProtocol { get; set; } = CommType.None;

        /// <summary>
        /// Gets or sets the interface chosen in the connection settings.
        /// </summary>
        public string SelectedInterface { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the port chosen in the connection settings.
        /// </summary>
        public string SelectedPort { get; set; } = string.Empty;

        #endregion

        #region Configuration

        /// <summary>
        /// Gets or sets a value indicating whether the local preferences configure the workflow; null when never saved.
        /// </summary>
        public bool? UseLocalPreferences { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a workflow configuration file configures the workflow; null when never saved.
        /// </summary>
        public bool? UseWorkflowConfig { get; set; }

        /// <summary>
        /// Gets or sets the path of the workflow configuration file.
        /// </summary>
        public string WorkflowConfigurationFileLocation { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether the unique id of a device is checked.
        /// </summary>
        public bool CheckUniqueId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the written features are displayed.
        /// </summary>
        public bool DisplayFeatures { get; set; }

        /// <summary>
        /// Gets or sets the device configuration mode.
        /// </summary>
        public DeviceConfigurationMode ConfigurationMode { get; set; } = DeviceConfigurationMode.Unlimited;

        /// <summary>
        /// Gets or sets a value indicating whether the device model is checked against the feature file.
        /// </summary>
        public bool CheckDeviceModel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether written data is verified.
        /// </summary>
        public bool DaliVerify { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether every device is identified.
        /// </summary>
        public bool DaliIdentifyAlways { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether several devices are configured at once.
        /// </summary>
        public bool DaliMultipleDevice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the presence of a device is checked.
        /// </summary>
        public bool DaliCheckDevicePresent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether all devices are commissioned.
        /// </summary>
        public bool DaliCommissionAll { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether devices are set to factory new.
        /// </summary>
        public bool DaliFactoryNew { get; set; }

        #endregion

        #region File locations

        /// <summary>
        /// Gets or sets the path of the supported devices file; empty for no restriction.
        /// </summary>
        public string SupportedDevicesFileLocation { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the path of the scheduler file.
        /// </summary>
        public string SchedulerFileLocation { get; set; } = string.Empty;

        #endregion

        #region Label data

        /// <summary>
        /// Gets or sets a value indicating whether label data is generated.
        /// </summary>
        public bool LabelDataEnabled { get; set; }

        /// <summary>
        /// Gets or sets the folder of the label data files.
        /// </summary>
        public string LabelDataLocation { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether specific label data is asked for.
        /// </summary>
        public bool LabelPrintingSpecificData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the unique id of the device is part of the label data.
        /// </summary>
        public bool LabelPrintingIncludeUniqueIdOfDevice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether labels are printed.
        /// </summary>
        public bool LabelPrintingEnablePrinter { get; set; }

        /// <summary>
        /// Gets or sets the name of the label printer.
        /// </summary>
        public string LabelPrintingSelectedPrinter { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the name of the label.
        /// </summary>
        public string LabelPrintingSelectedLabel { get; set; } = string.Empty;

        #endregion

        #region Barcode reading

        /// <summary>
        /// Gets or sets how the feature file is chosen (file dialog or barcode).
        /// </summary>
        public FeatureFileSelectionMode FeatureFileSelectionMode { get; set; } = FeatureFileSelectionMode.SimpleDialog;

        /// <summary>
        /// Gets or sets the folder that scanned feature file names are relative to.
        /// </summary>
        public string BarcodeReadingFeaturesFilesLocation { get; set; } = string.Empty;

        #endregion

        #region Data logging

        /// <summary>
        /// Gets or sets a value indicating whether data logging is on.
        /// </summary>
        public bool DataLoggingEnabled { get; set; }

        /// <summary>
        /// Gets or sets the folder of the data logging files.
        /// </summary>
        public string DataLoggingFileLocation { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets how often a new data logging file is started.
        /// </summary>
        public DataLoggingFileGenerationFrequency DataLoggingFileGenerationFrequency { get; set; } = DataLoggingFileGenerationFrequency.PerDay;

        /// <summary>
        /// Gets or sets a value indicating whether the device properties are read for data logging.
        /// </summary>
        public bool DataLoggingReadDevicePropertiesEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether custom data is logged.
        /// </summary>
        public bool DataLoggingUseCustomData { get; set; }

        #endregion
    }
}
