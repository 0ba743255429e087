/*
 * Drives the connection choice from start to end. One test runs the workflow engine from
 * ControlCenter to OpenFile and checks that the saved protocol, interface and port reach both the
 * storage and the Dali handler's connection status. Another builds the PrepareSystem page at the
 * Batch step and expects the storage's own choice to survive. Two tests work the Connection
 * settings dialog: pressing OK and then reading the settings back in a second sandbox run, or
 * pressing Cancel and expecting nothing stored, connected or written. Each public test only hands
 * a private static method, by name, to the sandbox.
 */
namespace MultiOneWorkflowGUI.Tests
{
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;

    using ActivitiesExecutor;

    using CommLayerInterface;

    using MultiOneWorkflowCore;
    using MultiOneWorkflowCore.Factories;

    using MultiOneWorkflowGUI.Models;
    using MultiOneWorkflowGUI.ViewModels;

    using Xunit;

    /// <summary>
    /// The connection (protocol, interface, port) chosen at the ControlCenter step from the saved
    /// settings, and the Connection settings dialog (ConnectionSettingsViewModel) that stores and saves a choice.
    /// WorkflowSettingsManager and the static RequestClose are per AppDomain, so each test runs in a
    /// <see cref="SettingsSandbox"/>. The ports are this machine's serial ports, possibly none.
    /// </summary>
    public class ConnectionTests
    {
        /// <summary>
        /// Interface name written into the saved settings and expected back in the storage and in
        /// the connection status after the ControlCenter step.
        /// </summary>
        private const string SavedInterface = "Saved DALI interface";

        [Fact]
        public void ControlCenter_TakesTheSavedConnection_AndTheEngineConnectsIt()
        {
            using (var sandbox = new SettingsSandbox())
            {
                sandbox.Run(typeof(ConnectionTests), nameof(RunEngineToOpenFileWithSavedConnection));
            }
        }

        [Fact]
        public void PrepareSystemPage_OutsideControlCenter_KeepsTheCurrentConnection()
        {
            using (var sandbox = new SettingsSandbox())
            {
                sandbox.Run(typeof(ConnectionTests), nameof(BuildPrepareSystemPageAtBatchStep));
            }
        }

        [Fact]
        public void DialogOk_StoresSwitchesAndSavesTheChoice()
        {
            using (var sandbox = new SettingsSandbox())
            {
                // The first run returns the stored interface and port joined by "|", and that text
                // is passed to the second run, which must find the same pair in
                // WorkflowSettingsManager.Settings.
                var port = (string)sandbox.Run(typeof(ConnectionTests), nameof(ChooseAndPressOk));
                sandbox.Run(typeof(ConnectionTests), nameof(FreshLoadGivesChoice), port);
            }
        }

        [Fact]
        public void DialogCancel_ClosesAndChangesNothing()
        {
            using (var sandbox = new SettingsSandbox())
            {
                sandbox.Run(typeof(ConnectionTests), nameof(ChooseAndCancel));
            }
        }

        /// <summary>
        /// A saved port the dialog would not ask about: one of several ports, else any name.
        /// </summary>
        private static string SavedPort => SerialPort.GetPortNames().Length > 1 ? SerialPort.GetPortNames().Last() : "COM_SAVED";

        /// <summary>
        /// Writes the saved connection, starts the engine on a background thread and waits up to
        /// ten seconds for OpenFile. Shutdown is called and Done awaited before any assert, so the
        /// engine is stopped even when the wait fails.
        /// </summary>
        private static void RunEngineToOpenFileWithSavedConnection()
        {
            WorkflowSettingsManager.Settings.SelectedProtocol = CommType.Dali;
            WorkflowSettingsManager.Settings.SelectedInterface = SavedInterface;
            WorkflowSettingsManager.Settings.SelectedPort = SavedPort;
            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            var openFile = new ManualResetEventSlim();
            var done = new ManualResetEventSlim();

            // As MainViewModel does: the ControlCenter step shows the PrepareSystem page, built on the engine's step change.
            storage.StorageChangedEvent += (s, e) =>
            {
                // Every storage change at ControlCenter builds a new page view model; the asserts
                // below expect its construction to carry the saved settings into the storage.
                if (storage.CurrentStep == Step.ControlCenter)
                {
                    new PrepareSystemViewModel(storage);
                }
                else if (storage.CurrentStep == Step.OpenFile)
                {
                    // The event stays set once signalled, so later storage changes do not matter.
                    openFile.Set();
                }
            };
            var executor = new WorkflowExecutorFactory().GetExecutor(storage, true, ExecutionDone.Stop);
            executor.Done += (s, e) => done.Set();
            // Start blocks, so it runs on its own background thread while this thread waits; being
            // a background thread, it cannot keep the test process alive if it hangs.
            new Thread(executor.Start) { IsBackground = true }.Start();
            // The result is kept rather than asserted at once, so that Shutdown still runs when
            // OpenFile is never reached.
            var reachedOpenFile = openFile.Wait(TimeSpan.FromSeconds(10));
            executor.Shutdown();
            // Done must arrive within ten seconds of Shutdown, so the engine is no longer running
            // while the remaining asserts read the storage.
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));

            // On failure, the message names the step the engine stopped at and its GUI message.
            Assert.True(reachedOpenFile, "Step " + storage.CurrentStep + ": " + storage.GuiMessage);
            Assert.Equal(CommType.Dali, storage.CommunicationType);
            Assert.Equal(SavedInterface, storage.SelectedInterface);
            Assert.Equal(SavedPort, storage.SelectedPort);
            // The handler's status shows the interface and port it actually connected with, which
            // the storage values alone would not prove.
            var status = storage.CommunicationManager.GetCommunicationHandler(CommType.Dali).GetConnectionStatus();
            Assert.Equal(CommType.Dali, storage.CommunicationManager.CurrentCommType);
            Assert.Equal(SavedInterface, status.ConnectedInterface);
            Assert.Equal(SavedPort, status.ConnectedPort);
        }

        /// <summary>
        /// The saved settings differ from the storage's own choice, and the storage is put at
        /// Batch; building the page there must leave the storage's interface and port unchanged.
        /// </summary>
        private static void BuildPrepareSystemPageAtBatchStep()
        {
            WorkflowSettingsManager.Settings.SelectedProtocol = CommType.Dali;
            WorkflowSettingsManager.Settings.SelectedInterface = SavedInterface;
            WorkflowSettingsManager.Settings.SelectedPort = SavedPort;
            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            storage.CommunicationManager = new CommunicationManager();
            storage.CommunicationType = CommType.Dali;
            storage.SelectedInterface = "Chosen interface";
            storage.SelectedPort = "COM_CHOSEN";
            storage.CurrentStep = Step.Batch;

            new PrepareSystemViewModel(storage);

            Assert.Equal("Chosen interface", storage.SelectedInterface);
            Assert.Equal("COM_CHOSEN", storage.SelectedPort);
        }

        /// <summary>
        /// Starts from the communication manager's own choice at ControlCenter, picks a different
        /// port and presses OK. The dialog must offer only Dali and exactly this machine's serial
        /// ports, close without a save error, and leave the choice in both the storage and the Dali
        /// handler's status.
        /// </summary>
        private static string ChooseAndPressOk()
        {
            var storage = StorageAtControlCenter();
            var dialog = new ConnectionSettingsViewModel(storage);
            var events = string.Empty;
            dialog.SaveExceptionHappened += (s, e) => events += "error ";
            ConnectionSettingsViewModel.RequestClose += (s, e) => events += "close";

            Assert.Equal(CommType.Dali, Assert.Single(dialog.Protocols).Value);
            Assert.Equal(CommType.Dali, dialog.SelectedProtocol);
            Assert.NotEmpty(dialog.InterfaceName);
            Assert.Equal(SerialPort.GetPortNames(), dialog.Ports);
            // With no serial ports, or only the storage's own, no other port is listed, so a
            // made-up name is set and OK must still store it.
            var port = dialog.Ports.LastOrDefault(p => p != storage.SelectedPort) ?? "COM_CHOSEN";
            dialog.SelectedPort = port;

            dialog.OkCommand.Execute(null);

            // "close" alone means OK closed the dialog without raising SaveExceptionHappened.
            Assert.Equal("close", events);
            Assert.Equal(CommType.Dali, storage.CommunicationType);
            Assert.Equal(dialog.InterfaceName, storage.SelectedInterface);
            Assert.Equal(port, storage.SelectedPort);
            var status = storage.CommunicationManager.GetCommunicationHandler(CommType.Dali).GetConnectionStatus();
            Assert.Equal(CommType.Dali, storage.CommunicationManager.CurrentCommType);
            Assert.Equal(dialog.InterfaceName, status.ConnectedInterface);
            Assert.Equal(port, status.ConnectedPort);
            return dialog.InterfaceName + "|" + port;
        }

        /// <summary>
        /// Runs in the second sandbox call; a false HasLoadFailure shows that the saved settings
        /// were read back without error.
        /// </summary>
        private static void FreshLoadGivesChoice(string interfaceAndPort)
        {
            Assert.False(WorkflowSettingsManager.HasLoadFailure);
            Assert.Equal(CommType.Dali, WorkflowSettingsManager.Settings.SelectedProtocol);
            Assert.Equal(interfaceAndPort, WorkflowSettingsManager.Settings.SelectedInterface + "|" + WorkflowSettingsManager.Settings.SelectedPort);
        }

        /// <summary>
        /// Changes the port and then cancels; the storage keeps its choice, nothing is connected,
        /// the saved protocol stays CommType.None and no settings file is written.
        /// </summary>
        private static void ChooseAndCancel()
        {
            var storage = StorageAtControlCenter();
            var before = storage.SelectedInterface + "|" + storage.SelectedPort;
            var dialog = new ConnectionSettingsViewModel(storage);
            var closed = false;
            ConnectionSettingsViewModel.RequestClose += (s, e) => closed = true;
            dialog.SelectedPort = "COM_OTHER";

            dialog.CancelCommand.Execute(null);

            Assert.True(closed);
            Assert.Equal(before, storage.SelectedInterface + "|" + storage.SelectedPort);
            // StorageAtControlCenter connects nothing, so CommType.None here shows that Cancel did
            // not connect either.
            Assert.Equal(CommType.None, storage.CommunicationManager.CurrentCommType);
            Assert.Equal(CommType.None, WorkflowSettingsManager.Settings.SelectedProtocol);
            // A save would write this file, so its absence shows that Cancel saved nothing.
            Assert.False(File.Exists(SettingsSandbox.SettingsFile));
        }

        /// <summary>
        /// The storage at ControlCenter holding the communication manager's own choice, not yet connected.
        /// </summary>
        private static WorkflowStorage StorageAtControlCenter()
        {
            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            storage.CommunicationManager = new CommunicationManager();
            storage.CurrentStep = Step.ControlCenter;
            // GetConnectionSettings(null) gives the manager's own protocol, interface and port as
            // a triple, which the storage takes as its current choice without connecting.
            var choice = storage.CommunicationManager.GetConnectionSettings(null);
            storage.CommunicationType = choice.Item1;
            storage.SelectedInterface = choice.Item2;
            storage.SelectedPort = choice.Item3;
            return storage;
        }
    }
}
