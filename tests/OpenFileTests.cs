/*
 * Tests the start page's open-file paths. A stubbed file dialog and a stubbed scanner stand in for
 * the user, StartupPageViewModel writes the outcome into a WorkflowStorage, and each test reads
 * that storage back. The extension of a picked file decides whether it is stored as a feature file
 * in FileLocation or as a scheduler file in SingleShotSchedulerFileLocation, and a cancel leaves
 * storage as it was. In scan mode the page starts the scanner when it is built, and a scanned name
 * without extension is looked up in a per-test temporary folder, so each test writes only the
 * files its case needs.
 */
namespace MultiOneWorkflowGUI.Tests
{
    using System;
    using System.IO;

    using Activities;

    using CommLayerInterface;

    using Languages.Resources;

    using MultiOneWorkflowCore;

    using MultiOneWorkflowGUI.Services;
    using MultiOneWorkflowGUI.ViewModels;

    using Xunit;

    /// <summary>
    /// Opening a feature or scheduler file from the start page, by file dialog or by barcode scan.
    /// </summary>
    public class OpenFileTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps folders of different runs apart, and xUnit builds one instance per test,
        /// so each test gets its own folder, created in the constructor and deleted with its
        /// contents in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "tb-openfile-" + Guid.NewGuid().ToString("N"));

        public OpenFileTests()
        {
            Directory.CreateDirectory(this._folder);
        }

        public void Dispose()
        {
            Directory.Delete(this._folder, true);
        }

        /// <summary>
        /// Each row pairs an extension with the type the page must infer: .xml gives a
        /// single-device feature file and .mos a batch scheduler file. The file need not exist,
        /// because the dialog stub only returns the path.
        /// </summary>
        [Theory]
        [InlineData("F1.xml", DeviceConfigurationType.SingleDeviceConfiguratorFile)]
        [InlineData("S1.mos", DeviceConfigurationType.BatchSchedulerFile)]
        public void ChosenFileIsStoredAsItsTypeAndContinues(string name, DeviceConfigurationType expectedType)
        {
            var storage = new WorkflowStorage { FeatureFileSelectionMode = FeatureFileSelectionMode.ManualPicking };
            var dialog = new ChosenFileDialog(Path.Combine(this._folder, name));
            var page = new StartupPageViewModel(storage, dialog, new TestScanner());

            page.ShowOpenFileCommand.Execute(null);

            // The dialog is opened exactly once, and its filter, split on '|' as a dialog filter
            // string is, must offer both extensions.
            Assert.Equal(1, dialog.Calls);
            Assert.Contains("*.xml", dialog.Filter.Split('|'));
            Assert.Contains("*.mos", dialog.Filter.Split('|'));
            Assert.Equal(expectedType, storage.ConfigurationType);
            bool isScheduler = expectedType == DeviceConfigurationType.BatchSchedulerFile;
            // Only the location that matches the type is filled. For example, S1.mos sets
            // SingleShotSchedulerFileLocation to the picked path and leaves FileLocation as
            // string.Empty.
            Assert.Equal(isScheduler ? dialog.Path : string.Empty, storage.SingleShotSchedulerFileLocation);
            Assert.Equal(isScheduler ? string.Empty : dialog.Path, storage.FileLocation);
            Assert.Equal(UserAction.Continue, storage.UserAction);
        }

        [Fact]
        public void CancelledDialogChangesNothing()
        {
            // A preset FileLocation shows that a cancel (null from the dialog) neither overwrites
            // nor clears it.
            var storage = new WorkflowStorage { FileLocation = "old.xml" };
            var page = new StartupPageViewModel(storage, new ChosenFileDialog(null), new TestScanner());

            page.ShowOpenFileCommand.Execute(null);

            Assert.Equal("old.xml", storage.FileLocation);
            Assert.Equal(DeviceConfigurationType.None, storage.ConfigurationType);
            Assert.Equal(UserAction.None, storage.UserAction);
        }

        [Fact]
        public void ScanWithoutExtensionFindsTheFeatureFile()
        {
            // Only A1.xml exists, so the extension-less lookup of "A1" has exactly one match.
            File.WriteAllText(Path.Combine(this._folder, "A1.xml"), "<x/>");
            var storage = this.ScanningStorage();
            var scanner = new TestScanner();
            new StartupPageViewModel(storage, new ChosenFileDialog(null), scanner);

            // The test never calls Start, so the page's constructor must have started the scanner.
            Assert.True(scanner.Started);
            scanner.Scan("A1");

            Assert.Equal(Path.Combine(this._folder, "A1.xml"), storage.FileLocation);
            Assert.Equal(DeviceConfigurationType.SingleDeviceConfiguratorFile, storage.ConfigurationType);
            Assert.Equal(UserAction.Continue, storage.UserAction);
            // After a successful scan the page drops its subscription, so a further scan would
            // reach no handler.
            Assert.False(scanner.HasListeners, "one subscription serves one successful scan");
        }

        [Fact]
        public void ScanWhoseFeatureAndSchedulerFileBothExistFails()
        {
            // With both A1.xml and A1.mos present, "A1" is ambiguous, and the page must refuse
            // instead of picking one.
            File.WriteAllText(Path.Combine(this._folder, "A1.xml"), "<x/>");
            File.WriteAllText(Path.Combine(this._folder, "A1.mos"), "m");
            var storage = this.ScanningStorage();
            var scanner = new TestScanner();
            new StartupPageViewModel(storage, new ChosenFileDialog(null), scanner);

            scanner.Scan("A1");

            // The failure is reported only through storage: a parameter-error exit code, the
            // FileError step and the localized message. ConfigurationType and UserAction keep
            // their defaults.
            Assert.Equal(ExitCode.ParameterError, storage.LastExitCode);
            Assert.Equal(Step.FileError, storage.CurrentStep);
            Assert.Contains(ComponentStrings.BarcodeScanning_FilesWithDifferentExtensionAreFound, storage.GuiMessage);
            Assert.Equal(DeviceConfigurationType.None, storage.ConfigurationType);
            Assert.Equal(UserAction.None, storage.UserAction);
        }

        [Fact]
        public void ScanOfMissingFileFailsAndTheNextScanIsStillHandled()
        {
            var storage = this.ScanningStorage();
            var scanner = new TestScanner();
            new StartupPageViewModel(storage, new ChosenFileDialog(null), scanner);

            // No B2 file exists yet, so this scan fails. The page must stay subscribed, which the
            // second scan proves.
            scanner.Scan("B2");

            Assert.Equal(ExitCode.ParameterError, storage.LastExitCode);
            Assert.Equal(Step.FileError, storage.CurrentStep);
            Assert.Contains(ComponentStrings.BarcodeScanning_ScannedFileDoesNotExist, storage.GuiMessage);
            Assert.Equal(UserAction.None, storage.UserAction);

            // The file is created between the two scans, so the lookup has to run again on each
            // scan.
            File.WriteAllText(Path.Combine(this._folder, "B2.mos"), "m");
            scanner.Scan("B2");

            Assert.Equal(DeviceConfigurationType.BatchSchedulerFile, storage.ConfigurationType);
            Assert.Equal(Path.Combine(this._folder, "B2.mos"), storage.SingleShotSchedulerFileLocation);
            Assert.Equal(UserAction.Continue, storage.UserAction);
        }

        /// <summary>
        /// A storage in barcode mode for single-shot DALI, where a scan without extension is looked up in the folder.
        /// </summary>
        private WorkflowStorage ScanningStorage()
        {
            // The lookup folder is this test's own temporary folder, so only files the test writes
            // can match a scan.
            return new WorkflowStorage
            {
                FeatureFileSelectionMode = FeatureFileSelectionMode.ScanFile,
                ConfigurationMode = DeviceConfigurationMode.SingleShot,
                CommunicationType = CommType.Dali,
                BarcodeReadingFeaturesFilesLocation = this._folder
            };
        }

        /// <summary>
        /// The user in the file dialog: picks a given path, or cancels (null).
        /// </summary>
        private sealed class ChosenFileDialog : IFileSystemService
        {
            public ChosenFileDialog(string path)
            {
                this.Path = path;
            }

            public string Path { get; }

            public string Filter { get; private set; }

            public int Calls { get; private set; }

            public string GetFileLocation(string defaultPath, string filter)
            {
                // Counts calls and keeps the filter it was given, then returns the preset path. A
                // null path stands for a cancel.
                this.Calls++;
                this.Filter = filter;
                return this.Path;
            }
        }

        /// <summary>
        /// The user at the barcode scanner.
        /// </summary>
        private sealed class TestScanner : IScanningService
        {
            public event EventHandler<BarcodeScannedEventArgs> BarcodeScanned;

            public bool Started { get; private set; }

            /// <summary>
            /// True while any handler is attached. The scan tests use it to see whether the page
            /// unsubscribed.
            /// </summary>
            public bool HasListeners => this.BarcodeScanned != null;

            public void Start()
            {
                this.Started = true;
            }

            public void Scan(string text)
            {
                // Raises the event synchronously with a null sender, so the page's handler has run
                // by the time Scan returns and the assertions can follow at once.
                this.BarcodeScanned?.Invoke(null, new BarcodeScannedEventArgs(text));
            }
        }
    }
}
