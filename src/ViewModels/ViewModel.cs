using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Threading;

using Activities;

using CommLayerInterface;

using FeaturesHandler;
using FeaturesHandler.Activity;

using Languages;
using Languages.Resources;

using MultiOneWorkflowCore;

using MultiOneWorkflowGUI.Commands;
using MultiOneWorkflowGUI.Services;

using Utility;
using MultiOneWorkflowGUI.Models;

namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// An abstract class extending the INotifyPropertyChanged interface implementation.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModel"/> abstract class.
        /// </summary>
        protected ViewModel() => CreatorDispatcher = Dispatcher.CurrentDispatcher;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModel"/> abstract class.
        /// </summary>
        /// <param name="storage">The <see cref="WorkflowStorage"/> item that stores values.</param>
        protected ViewModel(WorkflowStorage storage) : this() => Storage = storage;

        /// <summary>
        /// Event indicating that a bindable property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the dispatcher that created the ViewModel.
        /// </summary>
        internal Dispatcher CreatorDispatcher { get; }

        /// <summary>
        /// The current workflow settings protected property.
        /// </summary>
        protected WorkflowStorage Storage { get; set; }

        /// <summary>
        /// Barcode scanning service.
        /// </summary>
        protected IScanningService ScanningService { get; set; }

        /// <summary>
        /// A method invocation when the current bindable property has been changed.
        /// </summary>
        /// <param name="propertyName">The bindable property.</param>
        protected void InvokePropertyChanged(string propertyName)
        {
            // Handlers run on the calling thread. Callers on a worker thread rely on the binding
            // engine to marshal the change to the UI.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Private method that calls user action depending of barcode scanned event arguments.
        /// </summary>
        /// <param name="sender">the object calling the method.</param>
        /// <param name="barcodeScannedEventArgs">bar code scanner event args.</param>
        protected void BarcodeScanningServiceOnBarcodeScanned(object sender, BarcodeScannedEventArgs barcodeScannedEventArgs)
        {
            // Scans are acted on only in barcode mode. In any other mode the scan cancels the
            // pending user action instead.
            if (Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.Barcode)
            {
                // The scanned text is a path relative to the barcode features folder. For example,
                // a scan of "A1.xml" with the folder C:\F gives C:\F\A1.xml.
                string path = System.IO.Path.Combine(Storage.BarcodeReadingFeaturesFilesLocation, barcodeScannedEventArgs.Result);
                if (System.IO.Path.HasExtension(path))
                {
                    // barcode reading file path with extension
                    if ((Storage.ConfigurationMode == DeviceConfigurationMode.SingleShot) && (Storage.CommunicationType != CommType.ColorBus))
                    {
                        SetConfigurationTypeAndFilePath(Storage, path);
                    }
                    else
                    {
                        Storage.FileLocation = path;
                        Storage.ConfigurationType = DeviceConfigurationType.SingleDeviceConfiguratorFile;
                    }
                }
                else
                {
                    // scanned file without extension
                    path = System.IO.Path.Combine(Storage.BarcodeReadingFeaturesFilesLocation, $"{barcodeScannedEventArgs.Result}.xml");
                    // add ".xml" in case barcode reading file path has no extension
                    if ((Storage.ConfigurationMode == DeviceConfigurationMode.SingleShot) && (Storage.CommunicationType != CommType.ColorBus))
                    {
                        // When the scan has no extension, both "<scan>.xml" and "<scan>.mos" are
                        // looked for in the same folder. Finding both is ambiguous, so the scan is
                        // rejected.
                        string schedulerPath = System.IO.Path.Combine(Storage.BarcodeReadingFeaturesFilesLocation, $"{barcodeScannedEventArgs.Result}.mos");
                        bool featureFileFound = System.IO.File.Exists(path);
                        bool schedulerFileFound = System.IO.File.Exists(schedulerPath);
                        if (featureFileFound && schedulerFileFound)
                        {
                            InvokeFailure(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.BarcodeScanning_FilesWithDifferentExtensionAreFound), ExitCode.ParameterError);
                            // On the ambiguous case the step is moved to the reading status page,
                            // and the method returns before the user action is set or the handler
                            // is detached.
                            Storage.SetCurrentStep(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.ShowReadingStatus));
                            return;
                        }

                        if (featureFileFound)
                        {
                            SetConfigurationTypeAndFilePath(Storage, path);
                        }
                        else if (schedulerFileFound)
                        {
                            SetConfigurationTypeAndFilePath(Storage, schedulerPath);
                        }
                        else
                        {
                            // When neither file exists the method also returns early. The handler
                            // stays subscribed, so the next scan is handled again.
                            InvokeFailure(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.BarcodeScanning_ScannedFileDoesNotExist), ExitCode.ParameterError);
                            return;
                        }
                    }
                    else
                    { 
                        // Outside single shot mode the existence of the .xml file is not checked
                        // here.
                        Storage.FileLocation = path;
                        Storage.ConfigurationType = DeviceConfigurationType.SingleDeviceConfiguratorFile;
                    }
                }

                // Continue is set only after a file path and configuration type have been stored.
                Storage.UserAction = UserAction.Continue;
            }
            else
            {
                Storage.UserAction = UserAction.Cancel;
            }
            // The handler detaches itself after a scan that was handled, so one subscription
            // serves exactly one successful scan.
            ScanningService.BarcodeScanned -= BarcodeScanningServiceOnBarcodeScanned;
        }

        /// <summary>
        /// Sets the configuration type.
        /// </summary>
        /// <param name="storage">The storage that receives the type and path.</param>
        /// <param name="filePath">path to file.</param>
        internal static void SetConfigurationTypeAndFilePath(WorkflowStorage storage, string filePath)
        {
            // The extension test is case sensitive, so ".XML" or ".MOS" falls through to
            // ConfigurationAborted.
            if (System.IO.Path.GetExtension(filePath) == ".mos")
            {
                storage.ConfigurationType = DeviceConfigurationType.BatchSchedulerFile;
                // Scheduler files go to SingleShotSchedulerFileLocation, and FileLocation is left
                // unchanged. WizardPageViewModel.FileLocation depends on this split.
                storage.SingleShotSchedulerFileLocation = filePath;
            }
            else if (System.IO.Path.GetExtension(filePath) == ".xml")
            {
                storage.ConfigurationType = DeviceConfigurationType.SingleDeviceConfiguratorFile;
                storage.FileLocation = filePath;
            }
            else
            {
                storage.ConfigurationType = DeviceConfigurationType.ConfigurationAborted;
            }
        }

        /// <summary>
        /// Invokes failure
        /// </summary>
        /// <param name="logMessage">log message.</param>
        /// <param name="exitCode">exit code.</param>
        protected void InvokeFailure(string logMessage, ExitCode exitCode)
        {
            // The exit code is stored before the step and message tuple, so whatever reacts to the
            // tuple sees the code already set.
            Storage.LastExitCode = exitCode;
            //in case of a pre-error step > display the error on the main screen
            Storage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.ShowReadingStatus), logMessage);
        }
    }
}
