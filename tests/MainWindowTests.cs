namespace MultiOneWorkflowGUI.Tests
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    using CommLayerInterface;

    using Languages.Resources;

    using MultiOneWorkflowCore;

    using MultiOneWorkflowGUI.Models;
    using MultiOneWorkflowGUI.ViewModels;

    using Xunit;

    /// <summary>
    /// The About dialog's values and the manuals opened from the main window's Help menu.
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void AboutShowsTheConnectedInterfaceAndTheSystem()
        {
            // As the workflow engine sets up communication: a new manager switched to the storage's choice.
            var storage = new WorkflowStorage();
            storage.CommunicationManager = new CommunicationManager();
            storage.CommunicationManager.SwitchConnection(storage.CommunicationType, storage.SelectedInterface, storage.SelectedPort);
            var about = NewAboutViewModel(storage, out bool hideHardwareRows);
            ICommHandler handler = storage.CommunicationManager.GetCommunicationHandler(CommType.Dali);

            Assert.False(hideHardwareRows);
            Assert.Equal(typeof(AboutViewModel).Assembly.GetName().Version.ToString(), about.VersionValue);
            Assert.Equal(handler.GetApplication(), about.HardwareNameValue);
            Assert.False(string.IsNullOrEmpty(about.HardwareNameValue));
            Assert.Equal(handler.GetApplicationUniqueId(), about.HardwareUniqueIdValue);
            Assert.Equal(handler.GetHardwareVersion(), about.HardwareVersionValue);
            Assert.Equal(handler.GetVersion(), about.FirmwareVersionValue);
            Assert.Equal(Environment.OSVersion.VersionString, about.OperatingSystemValue);
            Assert.Equal(Environment.MachineName, about.ComputerNameValue);
            Assert.Contains(CultureInfo.CurrentCulture.Name, about.CultureInfoValue);
            Assert.Contains(about.RunningAsAdministratorValue, new[] { WorkflowStrings.Generic_Yes, WorkflowStrings.Generic_No });
            Assert.True(File.Exists(about.AssemblyLocationValue));
        }

        [Fact]
        public void AboutHidesHardwareRowsWhenTheInterfaceReportsNoUniqueId()
        {
            // A port this machine does not have leaves the interface disconnected.
            var storage = new WorkflowStorage { SelectedPort = "NO-SUCH-PORT-" + Guid.NewGuid().ToString("N") };
            storage.CommunicationManager = new CommunicationManager();
            storage.CommunicationManager.SwitchConnection(storage.CommunicationType, storage.SelectedInterface, storage.SelectedPort);
            var about = NewAboutViewModel(storage, out bool hideHardwareRows);

            Assert.True(hideHardwareRows);
            Assert.Equal(string.Empty, about.HardwareUniqueIdValue);
            Assert.Equal(string.Empty, about.HardwareVersionValue);
            Assert.Equal(WorkflowStrings.AboutViewModel_ErrorGettingVersionNumber, about.FirmwareVersionValue);
        }

        [Theory]
        [InlineData("manualFile")]
        [InlineData("gettingStartedFile")]
        public void ManualIsShippedWhereTheMainWindowLooksForIt(string resourceName)
        {
            Assert.True(File.Exists(DocumentPath(resourceName)), DocumentPath(resourceName));
        }

        [Fact]
        public void MissingManualReachesFileNotFoundException()
        {
            string path = DocumentPath("manualFile");
            string aside = path + ".aside-" + Guid.NewGuid().ToString("N");
            File.Move(path, aside);

            try
            {
                var thrown = Assert.Throws<FileNotFoundException>(() => Utility.Process.StartProcess(path));
                Assert.Equal(path, thrown.FileName);
            }
            finally
            {
                File.Move(aside, path);
            }
        }

        /// <summary>
        /// Builds the About dialog's view model as MainViewModel.ShowAbout does, with the flag it gives AboutView.
        /// </summary>
        private static AboutViewModel NewAboutViewModel(WorkflowStorage storage, out bool hideHardwareRows)
        {
            ICommHandler commHandler = storage.CommunicationManager.GetCommunicationHandler(storage.CommunicationManager.CurrentCommType);
            hideHardwareRows = string.IsNullOrEmpty(commHandler.GetApplicationUniqueId());
            return new AboutViewModel(new ApplicationInformation(), commHandler);
        }

        /// <summary>
        /// The path MainViewModel.ShowUserManual / ShowGettingStarted builds: the program assembly's folder and the
        /// file name from the program's resources. The test runner shadow-copies assemblies, so the folder is taken
        /// from CodeBase, which is where Location points when the program runs.
        /// </summary>
        private static string DocumentPath(string resourceName)
        {
            Assembly program = typeof(AboutViewModel).Assembly;
            var resources = program.GetType("MultiOneWorkflowGUI.Properties.Resources", true);
            var fileName = (string)resources.GetProperty(resourceName, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return Path.Combine(Directory.GetParent(new Uri(program.CodeBase).LocalPath).ToString(), fileName);
        }
    }
}
