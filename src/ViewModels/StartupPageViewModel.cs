/*
 * Backs the startup page: the constructor keeps the storage and file system service and, when
 * feature files are chosen by scanning, hooks the scanning service's barcode event and starts it.
 * The feature file selection mode in storage drives the rest of the class, deciding which of the
 * two selection panels is visible and whether the open-file command exists at all.
 * WorkflowConfiguration renders the active workflow settings as lines of text for display, with
 * extra lines for G5 communication.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CommLayerInterface;
using Languages.Resources;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Commands;
using MultiOneWorkflowGUI.Services;

namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// ViewModel for StartupPage
    /// </summary>
    public partial class StartupPageViewModel : ViewModel
    {
        private readonly WorkflowStorage _workflowStorage;
        private readonly IFileSystemService _ioService;

        /// <summary>
        /// Constructor for the StartupPageViewModel.
        /// </summary>
        /// <param name="storage">The current storage.</param>
        /// <param name="ioService">The file system service.</param>
        /// <param name="scanningService">The scanning service.</param>
        public StartupPageViewModel(WorkflowStorage storage, IFileSystemService ioService, IScanningService scanningService)
            : base(storage)
        {
            // _workflowStorage holds the same storage instance passed to the base constructor, and
            // the getters below read it through both names.
            _ioService = ioService;

            _workflowStorage = storage;
            ScanningService = scanningService;

            // Subscribing before Start means a barcode scanned right after start-up still reaches
            // the handler; in any other mode the scanning service is never started here.
            if (_workflowStorage.FeatureFileSelectionMode == FeatureFileSelectionMode.ScanFile)
            {
                scanningService.BarcodeScanned += BarcodeScanningServiceOnBarcodeScanned;
                scanningService.Start();
            }
        }

        /// <summary>
        /// Holds information about the current workflow configuration.
        /// </summary>
        public string WorkflowConfiguration
        {
            get
            {
                // The check-device-model line is always present; each flag picks a localized Yes
                // or No string that is fed into its format string.
                string text = string.Format(WorkflowStrings.StartupPageViewModel_UsingCheckDeviceModel, Storage.WorkflowConfiguration.CheckDeviceModel ? WorkflowStrings.StartupPageViewModel_Yes : WorkflowStrings.StartupPageViewModel_No);

                // Only G5 communication adds six more setting lines, each preceded by a newline,
                // so G5 yields seven lines and every other communication type yields one.
                if (_workflowStorage.CommunicationType == CommType.G5)
                {
                    text += Environment.NewLine;
                    text += string.Format(WorkflowStrings.StartupPageViewModel_UsingWriteAndVerify, Storage.WorkflowConfiguration.WriteAndVerify ? WorkflowStrings.StartupPageViewModel_Yes : WorkflowStrings.StartupPageViewModel_No);
                    text += Environment.NewLine;
                    // Unlike the other flags, this one selects between identify-every-device and
                    // identify-only-once wording rather than Yes or No.
                    text += string.Format(WorkflowStrings.StartupPageViewModel_UsingIdentifyAlways, Storage.WorkflowConfiguration.IdentifyAlways ? WorkflowStrings.StartupPageViewModel_IdentifyEveryDevice : WorkflowStrings.StartupPageViewModel_IdentifyOnlyOnce);
                    text += Environment.NewLine;
                    text += string.Format(WorkflowStrings.StartupPageViewModel_UsingMultipleDeviceConfiguring, Storage.WorkflowConfiguration.MultipleDeviceConfiguring ? WorkflowStrings.StartupPageViewModel_Yes : WorkflowStrings.StartupPageViewModel_No);
                    text += Environment.NewLine;
                    text += string.Format(WorkflowStrings.StartupPageViewModel_UsingCommissionAll, Storage.WorkflowConfiguration.CommissionAll ? WorkflowStrings.StartupPageViewModel_Yes : WorkflowStrings.StartupPageViewModel_No);
                    text += Environment.NewLine;
                    text += string.Format(WorkflowStrings.StartupPageViewModel_DaliFactoryNew, Storage.WorkflowConfiguration.DaliFactoryNew ? WorkflowStrings.StartupPageViewModel_Yes : WorkflowStrings.StartupPageViewModel_No);
                    text += Environment.NewLine;
                    text += string.Format(WorkflowStrings.StartupPageViewModel_CheckDevicePresent, Storage.WorkflowConfiguration.CheckDevicePresent ? WorkflowStrings.StartupPageViewModel_Yes : WorkflowStrings.StartupPageViewModel_No);
                }

                return text;
            }
        }

        public Visibility ManualFeaturesFileSelection
        {
            get
            {
                // Hidden rather than Collapsed keeps the panel's layout space; a mode that is
                // neither ManualPicking nor ScanFile hides both panels.
                if (_workflowStorage.FeatureFileSelectionMode != FeatureFileSelectionMode.ManualPicking)
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }

        public Visibility AutomaticFeaturesFileSelection
        {
            get
            {
                if (_workflowStorage.FeatureFileSelectionMode != FeatureFileSelectionMode.ScanFile)
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// ICommand for showing the open G5 feature file window.
        /// </summary>
        public ICommand ShowOpenFileCommand
        {
            get
            {
                // A new RelayCommand is built on every get; outside ManualPicking the getter
                // returns null, so a bound control receives no command.
                if (_workflowStorage.FeatureFileSelectionMode == FeatureFileSelectionMode.ManualPicking)
                {
                    return new RelayCommand(parameter =>
                    {
                        ShowOpenFileWindow();
                    });
                }
                return null;
            }
        }

        /// <summary>
        /// Shows the open file window, based on the current workflow step.
        /// </summary>
        private void ShowOpenFileWindow()
        {
            // Delegates to the shared open-file command with this page's storage and file system
            // service, the same call MainViewModel makes for its Open file menu.
            new ShowOpenFileWindowCommand().Execute(Storage, _ioService);
        }
    }
}
