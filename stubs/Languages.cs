// Stand-in for the outside library "Languages": the program's text resources (WorkflowStrings,
// ComponentStrings) and the numbering of error messages (Languages.PrefixWithErrorNumber).
// This stand-in holds plain English texts and its own table of error numbers.
namespace Languages
{
    using System.Collections.Generic;

    using global::Languages.Resources;

    /// <summary>
    /// Helpers for localised messages.
    /// </summary>
    public static class Languages
    {
        /// <summary>
        /// The error number of each known error message.
        /// </summary>
        private static readonly Dictionary<string, int> ErrorNumbers = new Dictionary<string, int>
            {
                { WorkflowStrings.ConfigFileErrorView_InvalidConfigFileLoaded, 1 },
                { WorkflowStrings.DatabaseErrorView_DatabaseError, 2 },
                { WorkflowStrings.DeviceInfoMismatchErrorView_DeviceInfoMismatchError, 3 },
                { WorkflowStrings.FeatureDataDoesNotMatchDeviceView_FeatureDataDoesNotMatchDevice, 4 },
                { WorkflowStrings.FeatureMismatchErrorView_FeatureDifferenceMessage, 5 },
                { WorkflowStrings.FinalizingCommunicationErrorView_FinalizeCommunicationFailed, 6 },
                { WorkflowStrings.IdentificationCollisionOnShortAddressView_CollisionNotification, 7 },
                { WorkflowStrings.IdentificationErrorMultipleDevicesView_MultipleDevicesConnected, 8 },
                { WorkflowStrings.PolicyErrorView_PolicyError, 9 },
                { WorkflowStrings.ReadErrorView_ReadFailed, 10 },
                { WorkflowStrings.SystemErrorView_SystemError, 11 },
                { WorkflowStrings.VerifyErrorView_VerificationFailed, 12 },
                { WorkflowStrings.WriteErrorView_WriteFailed, 13 },
                { ComponentStrings.BarcodeScanning_FilesWithDifferentExtensionAreFound, 14 },
                { ComponentStrings.BarcodeScanning_ScannedFileDoesNotExist, 15 }
            };

        /// <summary>
        /// Prefixes a known error message with its error number ("E&lt;n&gt;: message").
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <returns>The prefixed message; a message without an error number is returned unchanged.</returns>
        public static string PrefixWithErrorNumber(string message)
        {
            int number;
            if (message != null && ErrorNumbers.TryGetValue(message, out number))
            {
                return string.Format("E{0}: {1}", number, message);
            }

            return message;
        }
    }
}

namespace Languages.Resources
{
    /// <summary>
    /// Texts of shared components.
    /// </summary>
    public static class ComponentStrings
    {
        /// <summary>
        /// Gets the text "Both a feature file and a scheduler file exist for the scanned code. Only one of them may exist.".
        /// </summary>
        public static string BarcodeScanning_FilesWithDifferentExtensionAreFound => "Both a feature file and a scheduler file exist for the scanned code. Only one of them may exist.";

        /// <summary>
        /// Gets the text "No file exists for the scanned code.".
        /// </summary>
        public static string BarcodeScanning_ScannedFileDoesNotExist => "No file exists for the scanned code.";
    }

    /// <summary>
    /// Texts of the workflow program.
    /// </summary>
    public static class WorkflowStrings
    {
        /// <summary>
        /// Gets the text "Error getting the version number".
        /// </summary>
        public static string AboutViewModel_ErrorGettingVersionNumber => "Error getting the version number";

        /// <summary>
        /// Gets the text "The workflow configuration file is not valid. Check the file and restart the application.".
        /// </summary>
        public static string ConfigFileErrorView_InvalidConfigFileLoaded => "The workflow configuration file is not valid. Check the file and restart the application.";

        /// <summary>
        /// Gets the text "The device database could not be accessed.".
        /// </summary>
        public static string DatabaseErrorView_DatabaseError => "The device database could not be accessed.";

        /// <summary>
        /// Gets the text "The connected device does not match the device named in the feature file. Connect a matching device and retry.".
        /// </summary>
        public static string DeviceInfoMismatchErrorView_DeviceInfoMismatchError => "The connected device does not match the device named in the feature file. Connect a matching device and retry.";

        /// <summary>
        /// Gets the text "The device has been configured. Connect the next device and press OK.".
        /// </summary>
        public static string DoneAndConnectNextDeviceView_DoneAndConnectNextDevice => "The device has been configured. Connect the next device and press OK.";

        /// <summary>
        /// Gets the text "The device has been configured. Remove the device.".
        /// </summary>
        public static string DoneAndWaitForDeviceLeaveView_WaitForDeviceLeave => "The device has been configured. Remove the device.";

        /// <summary>
        /// Gets the text "Enter the number of devices in this batch:".
        /// </summary>
        public static string EnterBatchSizeView_EnterBatchSize => "Enter the number of devices in this batch:";

        /// <summary>
        /// Gets the text "The feature data does not match the connected device.".
        /// </summary>
        public static string FeatureDataDoesNotMatchDeviceView_FeatureDataDoesNotMatchDevice => "The feature data does not match the connected device.";

        /// <summary>
        /// Gets the text "The following features of the feature file are not supported by the connected device: ".
        /// </summary>
        public static string FeatureMismatchErrorView_FeatureDifferenceMessage => "The following features of the feature file are not supported by the connected device: ";

        /// <summary>
        /// Gets the text "Features marked with * are present on the device in a different form.".
        /// </summary>
        public static string FeatureMismatchErrorView_FeatureDifferenceMessageEnd => "Features marked with * are present on the device in a different form.";

        /// <summary>
        /// Gets the text "Finalizing the communication with the device failed.".
        /// </summary>
        public static string FinalizingCommunicationErrorView_FinalizeCommunicationFailed => "Finalizing the communication with the device failed.";

        /// <summary>
        /// Gets the text "The batch is finished.".
        /// </summary>
        public static string FinishBatchView_FinishBatch => "The batch is finished.";

        /// <summary>
        /// Gets the text "Exporting label data...".
        /// </summary>
        public static string GeneratingExportingLabelDataView_ExportingLabelData => "Exporting label data...";

        /// <summary>
        /// Gets the text "No".
        /// </summary>
        public static string Generic_No => "No";

        /// <summary>
        /// Gets the text "Yes".
        /// </summary>
        public static string Generic_Yes => "Yes";

        /// <summary>
        /// Gets the text "More than one device uses the same short address.".
        /// </summary>
        public static string IdentificationCollisionOnShortAddressView_CollisionNotification => "More than one device uses the same short address.";

        /// <summary>
        /// Gets the text "More than one device is connected. Connect only one device and retry.".
        /// </summary>
        public static string IdentificationErrorMultipleDevicesView_MultipleDevicesConnected => "More than one device is connected. Connect only one device and retry.";

        /// <summary>
        /// Gets the text "Resetting the short addresses of the devices...".
        /// </summary>
        public static string IdentificationResettingAddressesView_ResettingAddresses => "Resetting the short addresses of the devices...";

        /// <summary>
        /// Gets the text "Identifying the device...".
        /// </summary>
        public static string IdentifyingDeviceView_Identifying => "Identifying the device...";

        /// <summary>
        /// Gets the text "Connected".
        /// </summary>
        public static string MainViewModel_Connected => "Connected";

        /// <summary>
        /// Gets the text "Document missing".
        /// </summary>
        public static string MainViewModel_DocumentMissing => "Document missing";

        /// <summary>
        /// Gets the text "The document could not be found.".
        /// </summary>
        public static string MainViewModel_DocumentNotFound => "The document could not be found.";

        /// <summary>
        /// Gets the text "Not connected".
        /// </summary>
        public static string MainViewModel_NotConnected => "Not connected";

        /// <summary>
        /// Gets the text "Unable to open document".
        /// </summary>
        public static string MainViewModel_UnableToOpenDocument => "Unable to open document";

        /// <summary>
        /// Gets the text "The document could not be opened. Install a PDF reader and try again.".
        /// </summary>
        public static string MainViewModel_UnableToOpenDocumentNoPDFReader => "The document could not be opened. Install a PDF reader and try again.";

        /// <summary>
        /// Gets the text "Updating the policy of the device failed.".
        /// </summary>
        public static string PolicyErrorView_PolicyError => "Updating the policy of the device failed.";

        /// <summary>
        /// Gets the text "Batch".
        /// </summary>
        public static string PreferencesViewModel_ConfigurationMode_BatchSize => "Batch";

        /// <summary>
        /// Gets the text "Single shot".
        /// </summary>
        public static string PreferencesViewModel_ConfigurationMode_SingleShot => "Single shot";

        /// <summary>
        /// Gets the text "Unlimited".
        /// </summary>
        public static string PreferencesViewModel_ConfigurationMode_Unlimited => "Unlimited";

        /// <summary>
        /// Gets the text "Error".
        /// </summary>
        public static string PreferencesViewModel_Error => "Error";

        /// <summary>
        /// Gets the text "The preferences could not be saved.".
        /// </summary>
        public static string PreferencesViewModel_Error_SavingPreferences => "The preferences could not be saved.";

        /// <summary>
        /// Gets the text "Per batch".
        /// </summary>
        public static string PreferencesViewModel_FileGenerationFrequency_PerBatch => "Per batch";

        /// <summary>
        /// Gets the text "Per day".
        /// </summary>
        public static string PreferencesViewModel_FileGenerationFrequency_PerDay => "Per day";

        /// <summary>
        /// Gets the text "Per device".
        /// </summary>
        public static string PreferencesViewModel_FileGenerationFrequency_PerDevice => "Per device";

        /// <summary>
        /// Gets the text "Per month".
        /// </summary>
        public static string PreferencesViewModel_FileGenerationFrequency_PerMonth => "Per month";

        /// <summary>
        /// Gets the text "Per week".
        /// </summary>
        public static string PreferencesViewModel_FileGenerationFrequency_PerWeek => "Per week";

        /// <summary>
        /// Gets the text "Scheduler files (*.mos)".
        /// </summary>
        public static string PreferencesViewModel_MultiOneSchedulerFile => "Scheduler files (*.mos)";

        /// <summary>
        /// Gets the text "Feature files (*.xml)".
        /// </summary>
        public static string ShowOpenFileWindowCommand_FeatureFiles => "Feature files (*.xml)";

        /// <summary>
        /// Gets the text telling that the batch size is not a whole number of at least 1.
        /// </summary>
        public static string EnterBatchSizeViewModel_InvalidBatchSize => "The batch size must be a whole number of at least 1.";

        /// <summary>
        /// Gets the text "Supported devices files (*.xml)".
        /// </summary>
        public static string PreferencesViewModel_SupportedDevices => "Supported devices files (*.xml)";

        /// <summary>
        /// Gets the text "Workflow configuration files (*.txt)".
        /// </summary>
        public static string PreferencesViewModel_WorkflowConfiguration => "Workflow configuration files (*.txt)";

        /// <summary>
        /// Gets the text "The changed preferences take effect after a restart of the workflow. Restart now?".
        /// </summary>
        public static string PreferencesView_RestartDialog_Text => "The changed preferences take effect after a restart of the workflow. Restart now?";

        /// <summary>
        /// Gets the text "Restart required".
        /// </summary>
        public static string PreferencesView_RestartDialog_Title => "Restart required";

        /// <summary>
        /// Gets the text "Reading the device failed.".
        /// </summary>
        public static string ReadErrorView_ReadFailed => "Reading the device failed.";

        /// <summary>
        /// Gets the text "Reading the feature file...".
        /// </summary>
        public static string ReadFeatureDataView_Reading => "Reading the feature file...";

        /// <summary>
        /// Gets the text "Executing the schedule...".
        /// </summary>
        public static string RunSchedulerView_ExecuteSchedule => "Executing the schedule...";

        /// <summary>
        /// Gets the text "Check device present: {0}".
        /// </summary>
        public static string StartupPageViewModel_CheckDevicePresent => "Check device present: {0}";

        /// <summary>
        /// Gets the text "DALI factory new: {0}".
        /// </summary>
        public static string StartupPageViewModel_DaliFactoryNew => "DALI factory new: {0}";

        /// <summary>
        /// Gets the text "every device".
        /// </summary>
        public static string StartupPageViewModel_IdentifyEveryDevice => "every device";

        /// <summary>
        /// Gets the text "only once".
        /// </summary>
        public static string StartupPageViewModel_IdentifyOnlyOnce => "only once";

        /// <summary>
        /// Gets the text "No".
        /// </summary>
        public static string StartupPageViewModel_No => "No";

        /// <summary>
        /// Gets the text "Check device model: {0}".
        /// </summary>
        public static string StartupPageViewModel_UsingCheckDeviceModel => "Check device model: {0}";

        /// <summary>
        /// Gets the text "Commission all: {0}".
        /// </summary>
        public static string StartupPageViewModel_UsingCommissionAll => "Commission all: {0}";

        /// <summary>
        /// Gets the text "Identify: {0}".
        /// </summary>
        public static string StartupPageViewModel_UsingIdentifyAlways => "Identify: {0}";

        /// <summary>
        /// Gets the text "Configure multiple devices: {0}".
        /// </summary>
        public static string StartupPageViewModel_UsingMultipleDeviceConfiguring => "Configure multiple devices: {0}";

        /// <summary>
        /// Gets the text "Write and verify: {0}".
        /// </summary>
        public static string StartupPageViewModel_UsingWriteAndVerify => "Write and verify: {0}";

        /// <summary>
        /// Gets the text "Yes".
        /// </summary>
        public static string StartupPageViewModel_Yes => "Yes";

        /// <summary>
        /// Gets the text "_Open file".
        /// </summary>
        public static string StartupPage_OpenFile_Shortcut => "_Open file";

        /// <summary>
        /// Gets the text "A system error occurred.".
        /// </summary>
        public static string SystemErrorView_SystemError => "A system error occurred.";

        /// <summary>
        /// Gets the text "Verifying the written features failed.".
        /// </summary>
        public static string VerifyErrorView_VerificationFailed => "Verifying the written features failed.";

        /// <summary>
        /// Gets the text "Verifying...".
        /// </summary>
        public static string VerifyFeatureDataView_Verifying => "Verifying...";

        /// <summary>
        /// Gets the text "Connect a device and press OK.".
        /// </summary>
        public static string WaitForConnectedDeviceView_ConnectADevice => "Connect a device and press OK.";

        /// <summary>
        /// Gets the text "_OK".
        /// </summary>
        public static string WaitForConnectedDeviceView_OK_Shortcut => "_OK";

        /// <summary>
        /// Gets the text "Waiting for a device...".
        /// </summary>
        public static string WaitForDevicePresentView_WaitForDevicePresent => "Waiting for a device...";

        /// <summary>
        /// Gets the text "E_xit".
        /// </summary>
        public static string WizardPageBaseView_Exit_Shortcut => "E_xit";

        /// <summary>
        /// Gets the text "_OK".
        /// </summary>
        public static string WizardPageBaseView_OK_Shortcut => "_OK";

        /// <summary>
        /// Gets the text "_Proceed".
        /// </summary>
        public static string WizardPageBaseView_Proceed_Shortcut => "_Proceed";

        /// <summary>
        /// Gets the text "_Retry".
        /// </summary>
        public static string WizardPageBaseView_Retry_Shortcut => "_Retry";

        /// <summary>
        /// Gets the text "_Skip".
        /// </summary>
        public static string WizardPageBaseView_Skip_Shortcut => "_Skip";

        /// <summary>
        /// Gets the text "Writing the features to the device failed.".
        /// </summary>
        public static string WriteErrorView_WriteFailed => "Writing the features to the device failed.";

        /// <summary>
        /// Gets the text "Writing...".
        /// </summary>
        public static string WriteFeatureDataView_Writing => "Writing...";

        #region View texts
        /// <summary>
        /// Gets the text "Program location:".
        /// </summary>
        public static string AboutView_AssemblyLocation => "Program location:";

        /// <summary>
        /// Gets the text "_Close".
        /// </summary>
        public static string AboutView_Close => "_Close";

        /// <summary>
        /// Gets the text "Computer name:".
        /// </summary>
        public static string AboutView_ComputerName => "Computer name:";

        /// <summary>
        /// Gets the text "Culture:".
        /// </summary>
        public static string AboutView_CultureInfo => "Culture:";

        /// <summary>
        /// Gets the text "Firmware version:".
        /// </summary>
        public static string AboutView_FirmwareVersion => "Firmware version:";

        /// <summary>
        /// Gets the text "Interface:".
        /// </summary>
        public static string AboutView_HardwareName => "Interface:";

        /// <summary>
        /// Gets the text "Interface unique id:".
        /// </summary>
        public static string AboutView_HardwareUniqueId => "Interface unique id:";

        /// <summary>
        /// Gets the text "Hardware version:".
        /// </summary>
        public static string AboutView_HardwareVersion => "Hardware version:";

        /// <summary>
        /// Gets the text "Operating system:".
        /// </summary>
        public static string AboutView_OperatingSystem => "Operating system:";

        /// <summary>
        /// Gets the text "Running as administrator:".
        /// </summary>
        public static string AboutView_RunningAsAdministrator => "Running as administrator:";

        /// <summary>
        /// Gets the text "About".
        /// </summary>
        public static string AboutView_Title => "About";

        /// <summary>
        /// Gets the text "Version:".
        /// </summary>
        public static string AboutView_Version => "Version:";

        /// <summary>
        /// Gets the text "Request _all privileges".
        /// </summary>
        public static string ActivationDebugView_AllPrivileges => "Request _all privileges";

        /// <summary>
        /// Gets the text "_Cancel".
        /// </summary>
        public static string ActivationDebugView_Cancel => "_Cancel";

        /// <summary>
        /// Gets the text "_OK".
        /// </summary>
        public static string ActivationDebugView_Ok => "_OK";

        /// <summary>
        /// Gets the text "Activation debug".
        /// </summary>
        public static string ActivationDebugView_Title => "Activation debug";

        /// <summary>
        /// Gets the text "De_bug...".
        /// </summary>
        public static string ActivationView_Debug => "De_bug...";

        /// <summary>
        /// Gets the text "Select feature files by _barcode".
        /// </summary>
        public static string BarcodeReadingPreferencesView_BarcodeReading => "Select feature files by _barcode";

        /// <summary>
        /// Gets the text "Feature files _folder:".
        /// </summary>
        public static string BarcodeReadingPreferencesView_BarcodeReadingFeaturesFilesLocation => "Feature files _folder:";

        /// <summary>
        /// Gets the text "Check the device _model".
        /// </summary>
        public static string ConfigurationPreferencesView_CheckDeviceModel => "Check the device _model";

        /// <summary>
        /// Gets the text "Check the _unique id of each device".
        /// </summary>
        public static string ConfigurationPreferencesView_CheckUniqueId => "Check the _unique id of each device";

        /// <summary>
        /// Gets the text "Configuration _mode:".
        /// </summary>
        public static string ConfigurationPreferencesView_ConfigurationMode => "Configuration _mode:";

        /// <summary>
        /// Gets the text "Check that the device is _present".
        /// </summary>
        public static string ConfigurationPreferencesView_DaliCheckDevicePresent => "Check that the device is _present";

        /// <summary>
        /// Gets the text "_Commission all devices".
        /// </summary>
        public static string ConfigurationPreferencesView_DaliCommissionAll => "_Commission all devices";

        /// <summary>
        /// Gets the text "Set devices to _factory new".
        /// </summary>
        public static string ConfigurationPreferencesView_DaliFactoryNew => "Set devices to _factory new";

        /// <summary>
        /// Gets the text "_Identify every device".
        /// </summary>
        public static string ConfigurationPreferencesView_DaliIdentifyAlways => "_Identify every device";

        /// <summary>
        /// Gets the text "Configure _multiple devices at once".
        /// </summary>
        public static string ConfigurationPreferencesView_DaliMultipleDevice => "Configure _multiple devices at once";

        /// <summary>
        /// Gets the text "_Verify after writing".
        /// </summary>
        public static string ConfigurationPreferencesView_DaliVerify => "_Verify after writing";

        /// <summary>
        /// Gets the text "(needs the device info in the feature file)".
        /// </summary>
        public static string ConfigurationPreferencesView_DeviceInfoInFeatureFile => "(needs the device info in the feature file)";

        /// <summary>
        /// Gets the text "_Display the features written".
        /// </summary>
        public static string ConfigurationPreferencesView_DisplayFeatures => "_Display the features written";

        /// <summary>
        /// Gets the text "File _location:".
        /// </summary>
        public static string ConfigurationPreferencesView_FileLocation => "File _location:";

        /// <summary>
        /// Gets the text "Use _local preferences".
        /// </summary>
        public static string ConfigurationPreferencesView_UseLocalPreferences => "Use _local preferences";

        /// <summary>
        /// Gets the text "Use a _workflow configuration file".
        /// </summary>
        public static string ConfigurationPreferencesView_UseWorkflowConfigFile => "Use a _workflow configuration file";

        /// <summary>
        /// Gets the text "_Cancel".
        /// </summary>
        public static string ConnectionSettingsView_Cancel => "_Cancel";

        /// <summary>
        /// Gets the text "_Interface:".
        /// </summary>
        public static string ConnectionSettingsView_Interface => "_Interface:";

        /// <summary>
        /// Gets the text "_OK".
        /// </summary>
        public static string ConnectionSettingsView_Ok => "_OK";

        /// <summary>
        /// Gets the text "P_ort:".
        /// </summary>
        public static string ConnectionSettingsView_Port => "P_ort:";

        /// <summary>
        /// Gets the text "_Protocol:".
        /// </summary>
        public static string ConnectionSettingsView_Protocol => "_Protocol:";

        /// <summary>
        /// Gets the text "Connection settings".
        /// </summary>
        public static string ConnectionSettingsView_Title => "Connection settings";

        /// <summary>
        /// Gets the text "Custom fields take their values from the specific label data of the batch.".
        /// </summary>
        public static string DataLoggingPreferencesView_DataLoggingCombinationWarning => "Custom fields take their values from the specific label data of the batch.";

        /// <summary>
        /// Gets the text "Log the device _properties".
        /// </summary>
        public static string DataLoggingPreferencesView_DataLoggingDeviceProperties => "Log the device _properties";

        /// <summary>
        /// Gets the text "_Enable data logging".
        /// </summary>
        public static string DataLoggingPreferencesView_DataLoggingEnabled => "_Enable data logging";

        /// <summary>
        /// Gets the text "Data logging _folder:".
        /// </summary>
        public static string DataLoggingPreferencesView_DataLoggingFileLocation => "Data logging _folder:";

        /// <summary>
        /// Gets the text "New file _every:".
        /// </summary>
        public static string DataLoggingPreferencesView_FileGenerationFrequency => "New file _every:";

        /// <summary>
        /// Gets the text "Log _custom fields".
        /// </summary>
        public static string DataLoggingPreferencesView_UseCustomFields => "Log _custom fields";

        /// <summary>
        /// Gets the text "Sc_heduler file:".
        /// </summary>
        public static string FileLocationsPreferencesView_SchedulerFileLocation => "Sc_heduler file:";

        /// <summary>
        /// Gets the text "_Supported devices file:".
        /// </summary>
        public static string FileLocationsPreferencesView_SupportedDevicesFileLocation => "_Supported devices file:";

        /// <summary>
        /// Gets the text "Application _language:".
        /// </summary>
        public static string GeneralPreferencesView_ApplicationLanguage => "Application _language:";

        /// <summary>
        /// Gets the text "The new language is used after a restart.".
        /// </summary>
        public static string GeneralPreferencesView_RestartRequired => "The new language is used after a restart.";

        /// <summary>
        /// Gets the text "Start _maximized".
        /// </summary>
        public static string GeneralPreferencesView_StartMaximized => "Start _maximized";

        /// <summary>
        /// Gets the text "_Generate label data".
        /// </summary>
        public static string LabelDataPreferencesView_LabelDataEnabled => "_Generate label data";

        /// <summary>
        /// Gets the text "Label data _folder:".
        /// </summary>
        public static string LabelDataPreferencesView_LabelDataLocation => "Label data _folder:";

        /// <summary>
        /// Gets the text "Include the _unique id of the device".
        /// </summary>
        public static string LabelDataPreferencesView_LabelPrintingIncludeUniqueIdOfDevice => "Include the _unique id of the device";

        /// <summary>
        /// Gets the text "Ask for _specific label data".
        /// </summary>
        public static string LabelDataPreferencesView_LabelPrintingSpecificData => "Ask for _specific label data";

        /// <summary>
        /// Gets the text "_About".
        /// </summary>
        public static string MainView_AboutMenu => "_About";

        /// <summary>
        /// Gets the text "A_ctivation...".
        /// </summary>
        public static string MainView_ActivationMenu => "A_ctivation...";

        /// <summary>
        /// Gets the text "_Connection settings...".
        /// </summary>
        public static string MainView_ConnectionSettingsMenu => "_Connection settings...";

        /// <summary>
        /// Gets the text "E_xit".
        /// </summary>
        public static string MainView_ExitMenu => "E_xit";

        /// <summary>
        /// Gets the text "_File".
        /// </summary>
        public static string MainView_FileMenu => "_File";

        /// <summary>
        /// Gets the text "_Getting started".
        /// </summary>
        public static string MainView_GettingStartedMenu => "_Getting started";

        /// <summary>
        /// Gets the text "_Help".
        /// </summary>
        public static string MainView_HelpMenu => "_Help";

        /// <summary>
        /// Gets the text "_Open file...".
        /// </summary>
        public static string MainView_OpenFileMenu => "_Open file...";

        /// <summary>
        /// Gets the text "_Preferences...".
        /// </summary>
        public static string MainView_PreferencesMenu => "_Preferences...";

        /// <summary>
        /// Gets the text "_Third-party components".
        /// </summary>
        public static string MainView_ThirdPartyComponentsMenu => "_Third-party components";

        /// <summary>
        /// Gets the text "_User manual".
        /// </summary>
        public static string MainView_UserManualMenu => "_User manual";

        /// <summary>
        /// Gets the text "User software key".
        /// </summary>
        public static string MainView_UserSoftwareKey => "User software key";

        /// <summary>
        /// Gets the text "Barcode reading".
        /// </summary>
        public static string PreferencesView_BarcodeReadingTab => "Barcode reading";

        /// <summary>
        /// Gets the text "_Browse...".
        /// </summary>
        public static string PreferencesView_Browse => "_Browse...";

        /// <summary>
        /// Gets the text "_Cancel".
        /// </summary>
        public static string PreferencesView_Cancel => "_Cancel";

        /// <summary>
        /// Gets the text "Configuration".
        /// </summary>
        public static string PreferencesView_ConfigurationTab => "Configuration";

        /// <summary>
        /// Gets the text "Data logging".
        /// </summary>
        public static string PreferencesView_DataLoggingTab => "Data logging";

        /// <summary>
        /// Gets the text "File locations".
        /// </summary>
        public static string PreferencesView_FileLocationsTab => "File locations";

        /// <summary>
        /// Gets the text "General".
        /// </summary>
        public static string PreferencesView_GeneralTab => "General";

        /// <summary>
        /// Gets the text "Label data".
        /// </summary>
        public static string PreferencesView_LabelDataTab => "Label data";

        /// <summary>
        /// Gets the text "_OK".
        /// </summary>
        public static string PreferencesView_Ok => "_OK";

        /// <summary>
        /// Gets the text "Preferences".
        /// </summary>
        public static string PreferencesView_Title => "Preferences";

        /// <summary>
        /// Gets the text "Preparing the system...".
        /// </summary>
        public static string PrepareSystemView_PreparingSystem => "Preparing the system...";

        /// <summary>
        /// Gets the text "Enter the specific label data.".
        /// </summary>
        public static string SpecificLabelDataView_Title => "Enter the specific label data.";

        /// <summary>
        /// Gets the text "Value _1:".
        /// </summary>
        public static string SpecificLabelDataView_Value1 => "Value _1:";

        /// <summary>
        /// Gets the text "Value _2:".
        /// </summary>
        public static string SpecificLabelDataView_Value2 => "Value _2:";

        /// <summary>
        /// Gets the text "Scan the barcode of a feature file.".
        /// </summary>
        public static string StartupPage_ScanBarcode => "Scan the barcode of a feature file.";

        /// <summary>
        /// Gets the text "Scan the barcode of a feature file.".
        /// </summary>
        public static string TemplateView_BarcodeScanner => "Scan the barcode of a feature file.";

        /// <summary>
        /// Gets the text "_Close".
        /// </summary>
        public static string ThirdPartyComponentsView_Close => "_Close";

        /// <summary>
        /// Gets the text "Third-party components".
        /// </summary>
        public static string ThirdPartyComponentsView_Title => "Third-party components";

        /// <summary>
        /// Gets the text "_Cancel".
        /// </summary>
        public static string WizardPage_CancelBatch => "_Cancel";

        /// <summary>
        /// Gets the text "Device:".
        /// </summary>
        public static string WizardPage_DeviceInfo => "Device:";

        /// <summary>
        /// Gets the text "Features:".
        /// </summary>
        public static string WizardPage_FeaturesWritten => "Features:";

        /// <summary>
        /// Gets the text "Feature file:".
        /// </summary>
        public static string WizardPage_FileLocation => "Feature file:";

        /// <summary>
        /// Gets the text "_Finish batch".
        /// </summary>
        public static string WizardPage_FinishBatch => "_Finish batch";

        /// <summary>
        /// Gets the text "Devices done:".
        /// </summary>
        public static string WizardPage_ProgressCounter => "Devices done:";

        /// <summary>
        /// Gets the text "Scheduler file:".
        /// </summary>
        public static string WizardPage_SchedulerFileLocation => "Scheduler file:";
        #endregion
    }
}
