/*
 * Runs the real workflow engine from WorkflowExecutorFactory on its own thread against the virtual
 * DALI handler, with the test acting as operator. Pass builds the storage, lets the test configure
 * it before the executor exists, and then watches StorageChangedEvent. The test thread waits on a
 * monitor until the storage shows a step, gives an answer (a UserAction or a page command), and
 * waits until the executor logs that the answer was taken. AnswerAt calls must therefore follow
 * the engine's step order, since each one waits for its step for at most ten seconds. Each test
 * writes its files into a per-test temporary folder, which Dispose deletes.
 */
namespace MultiOneWorkflowGUI.Tests
{
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;

    using Activities;

    using ActivitiesExecutor;

    using CommLayerInterface;

    using MultiOneWorkflowCore;
    using MultiOneWorkflowCore.Factories;

    using MultiOneWorkflowGUI.Services;
    using MultiOneWorkflowGUI.ViewModels;

    using Xunit;

    /// <summary>
    /// The workflow engine walks the operator through a pass; the pages answer it through storage.UserAction.
    /// </summary>
    public class WorkflowTests : IDisposable
    {
        /// <summary>
        /// The device name written into the feature file. The mismatch case below changes only the
        /// virtual device's name to get DeviceInfoMismatchError.
        /// </summary>
        private const string Device = "Virtual LED driver";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "tc-workflow-" + Guid.NewGuid().ToString("N"));

        private readonly string _featureFile;

        public WorkflowTests()
        {
            Directory.CreateDirectory(this._folder);
            // Two features: 7001 with value 350 and 7002 with "2,5", whose comma has to be quoted
            // in the CSV data log line.
            this._featureFile = this.Write("F1.xml", "<FeatureConfiguration><DeviceInfo DeviceName=\"" + Device + "\" DeviceVersion=\"1.0\"/>"
                + "<Feature Id=\"7001\" ShortName=\"AOC\" LongName=\"Output current\">350</Feature>"
                + "<Feature Id=\"7002\" ShortName=\"Fade\" LongName=\"Fade time\">2,5</Feature></FeatureConfiguration>");
        }

        public void Dispose()
        {
            Directory.Delete(this._folder, true);
        }

        [Fact]
        public void BatchOfTwoProgramsEachDeviceFromTheChosenFileAndEndsAtFinishBatch()
        {
            using (var pass = new Pass(s => { s.ConfigurationMode = DeviceConfigurationMode.Batch; s.WorkflowConfiguration.WriteAndVerify = true; }))
            {
                this.ChooseFeatureFile(pass);
                // As EnterBatchSizeViewModel.OkCommand answers a typed "2".
                pass.AnswerAt(Step.EnterBatchSize, () => { pass.Storage.BatchSize = 2; pass.Storage.BatchProgress = 0; pass.Storage.UserAction = UserAction.Continue; });
                // The first device is kept before it is replaced, so both programmed devices can
                // be checked at the end.
                var first = pass.Handler.ConnectedDevice;
                pass.AnswerAt(Step.WaitingForConnectedDevice, UserAction.Continue);
                pass.WaitFor(Step.DoneAndWaitForDevice);
                // Once the first device is done, BatchProgress counts 1 of the batch size 2.
                Assert.Equal(1, pass.Storage.BatchProgress);
                // A new virtual device with its own UniqueId stands for the second device put on
                // the line.
                pass.Handler.ConnectedDevice = new VirtualDevice { DeviceName = Device, UniqueId = "SECOND" };
                pass.AnswerAt(Step.DoneAndWaitForDevice, UserAction.Continue);
                pass.AnswerAt(Step.WaitingForConnectedDevice, UserAction.Continue);
                pass.WaitFor(Step.FinishBatch);

                Assert.Equal(CommType.Dali, pass.Storage.CommunicationManager.CurrentCommType);
                Assert.Equal(2, pass.Storage.BatchProgress);
                // Both features of the file are recorded in file order, and each device holds the
                // same values afterwards.
                Assert.Equal(new[] { "AOC", "Fade" }, pass.Storage.FeaturesWrittenToDevice.Select(f => f.ShortName));
                Assert.All(new[] { first, pass.Handler.ConnectedDevice }, d => Assert.Equal(new[] { "350", "2,5" }, new[] { d.Features[7001], d.Features[7002] }));
                pass.AnswerAt(Step.FinishBatch, UserAction.Continue);
                // Continue at FinishBatch ends the pass with Stop, the end reason given to the
                // factory.
                Assert.Equal(ExecutionDone.Stop, pass.WaitDone());
            }
        }

        [Fact]
        public void EachDeviceGetsADataLogLineAndALabelDataFile()
        {
            var log = Path.Combine(this._folder, "log");
            var labels = Path.Combine(this._folder, "labels");
            using (var pass = new Pass(s =>
                {
                    // As App.SetupLabelPrinting and App.SetupDataLogging configure the storage.
                    s.ConfigurationMode = DeviceConfigurationMode.SingleShot;
                    WorkflowConfigurator.ConfigureStorageByLabelDataSettings(s, true, labels, true, true);
                    WorkflowConfigurator.ConfigureStorageByDataLoggingSettings(s, true, log, DataLoggingFileGenerationFrequency.PerDay, false, false);
                }))
            {
                this.ChooseFeatureFile(pass);
                // The label page view model is filled as an operator would fill it, and its OK
                // command runs as the answer at AddSpecificLabelData.
                var label = new SpecificLabelDataViewModel(pass.Storage) { Value1 = "Lot 7", Value2 = "Line B" };
                pass.AnswerAt(Step.AddSpecificLabelData, () => label.OkCommand.Execute(null));
                pass.AnswerAt(Step.WaitingForConnectedDevice, UserAction.Continue);
                Assert.Equal(ExecutionDone.Stop, pass.WaitDone());

                var id = pass.Handler.ConnectedDevice.UniqueId;
                // Single() requires exactly one log file holding exactly one line for the one
                // device.
                var line = File.ReadAllLines(Directory.GetFiles(log).Single()).Single();
                // The line ends with the device name, the unique id and each feature as Id=value.
                // "7002=2,5" is quoted because of its comma, and the first field must parse as a
                // date.
                Assert.EndsWith("," + Device + "," + id + ",7001=350,\"7002=2,5\"", line);
                Assert.True(DateTime.TryParse(line.Split(',')[0], out _), line);
                var labelLines = File.ReadAllLines(Directory.GetFiles(labels).Single());
                // The label data file holds name=value lines in this order, with the two specific
                // values between the device name and the id.
                Assert.Equal(new[] { "DeviceName=" + Device, "SpecificData1=Lot 7", "SpecificData2=Line B", "UniqueId=" + id }, labelLines);
            }
        }

        [Fact]
        public void UnreadableFeatureFileEndsTheReadingAtFileError()
        {
            // Truncated XML without DeviceInfo, so reading the feature file fails.
            var file = this.Write("Bad.xml", "<FeatureConfiguration><Feature>1</Feature>");
            using (var pass = new Pass(s => { }))
            {
                this.ChooseFeatureFile(pass, file);
                pass.WaitFor(Step.FileError);
                Assert.Contains(file, pass.Storage.GuiMessage);
                // No feature data is kept. Continue at FileError ends the pass, and the device
                // gets no features.
                Assert.Null(pass.Storage.FeatureConfigFileData);
                pass.AnswerAt(Step.FileError, UserAction.Continue);
                Assert.Equal(ExecutionDone.Stop, pass.WaitDone());
                Assert.Empty(pass.Handler.ConnectedDevice.Features);
            }
        }

        [Theory]
        [InlineData("CheckDeviceModel=maybe", "Line 1")]
        [InlineData("CheckDeviceModel=true", "must set each of")]
        [InlineData(null, "does not exist")]
        public void InvalidWorkflowConfigurationFileIsShownOnConfigFileError(string content, string reason)
        {
            // A null content row uses a path that is never written.
            var file = content == null ? Path.Combine(this._folder, "none.txt") : this.Write("wf.txt", content);
            using (var pass = new Pass(s => LoadWorkflowConfiguration(s, file)))
            {
                // Validation already happens in configure, before the engine starts, and the
                // engine then shows the stored message at ConfigFileError.
                Assert.False(pass.Storage.WorkflowConfiguration.IsValid);
                Assert.Contains(reason, pass.Storage.WorkflowConfiguration.ErrorMessage);
                pass.WaitFor(Step.ConfigFileError);
                Assert.Equal(pass.Storage.WorkflowConfiguration.ErrorMessage, pass.Storage.GuiMessage);
                pass.AnswerAt(Step.ConfigFileError, UserAction.Continue);
                Assert.Equal(ExecutionDone.Stop, pass.WaitDone());
                // The pass ends without leaving the error step.
                Assert.Equal(Step.ConfigFileError, pass.Storage.CurrentStep);
            }
        }

        /// <summary>
        /// Rows: fault, answer on the error page, the page expected, and whether feature 7001
        /// reaches the device. Only Skip after a write counts toward BatchProgress.
        /// </summary>
        [Theory]
        [InlineData("unsupported", UserAction.Skip, Step.IdentificationErrorUnsupportedDevice, true)]
        [InlineData("mismatch", UserAction.Exit, Step.DeviceInfoMismatchError, false)]
        [InlineData("none", UserAction.Skip, Step.IdentificationErrorNoDevices, false)]
        [InlineData("verify", UserAction.Cancel, Step.VerifyFailed, true)]
        public void ErrorPageAnswerGoesPastOrEndsThePass(string fault, UserAction answer, Step errorStep, bool written)
        {
            // A supported-devices list naming only another driver. Only the "unsupported" row
            // loads it.
            var devices = this.Write("devices.xml", "<SupportedDevices><Device Name=\"Other driver\"/></SupportedDevices>");
            // Every key is set, with the model check and write-and-verify switched on.
            var configuration = this.Write("wf.txt", "CheckDeviceModel=true\nWriteAndVerify=true\nIdentifyAlways=false\nMultipleDeviceConfiguring=false\n"
                + "CheckDevicePresent=false\nCommissionAll=false\nDaliFactoryNew=false");
            using (var pass = new Pass(s =>
                {
                    s.ConfigurationMode = DeviceConfigurationMode.SingleShot;
                    LoadWorkflowConfiguration(s, configuration);
                    WorkflowConfigurator.ConfigureStorageBySupportedDevicesFile(s, fault == "unsupported" ? devices : string.Empty);
                }))
            {
                this.ChooseFeatureFile(pass);
                var device = pass.Handler.ConnectedDevice;
                // The mismatch row renames the device away from the feature file's name, and the
                // none row disconnects it.
                device.DeviceName = fault == "mismatch" ? "Other driver" : Device;
                pass.Handler.ConnectedDevice = fault == "none" ? null : device;
                if (fault == "verify")
                {
                    // A device swapped while it is programmed reads nothing back.
                    pass.OnStep = step => pass.Handler.ConnectedDevice = step == Step.FinishedProgramming ? new VirtualDevice() : pass.Handler.ConnectedDevice;
                }

                pass.AnswerAt(Step.WaitingForConnectedDevice, UserAction.Continue);
                pass.WaitFor(errorStep);

                Assert.False(string.IsNullOrEmpty(pass.Storage.GuiMessage));
                pass.AnswerAt(errorStep, answer);
                Assert.Equal(ExecutionDone.Stop, pass.WaitDone());
                // device still refers to the original virtual device even when it was swapped or
                // disconnected, so its features show what was written to it.
                Assert.Equal(written, device.Features.ContainsKey(7001));
                Assert.Equal(answer == UserAction.Skip && written ? 1 : 0, pass.Storage.BatchProgress);
            }
        }

        [Fact]
        public void RetryOnAnErrorPageRepeatsTheFailedStep()
        {
            using (var pass = new Pass(s => s.ConfigurationMode = DeviceConfigurationMode.SingleShot))
            {
                this.ChooseFeatureFile(pass);
                var device = pass.Handler.ConnectedDevice;
                // With no device connected, identification finds none and the pass stops at the
                // no-devices page.
                pass.Handler.ConnectedDevice = null;
                pass.AnswerAt(Step.WaitingForConnectedDevice, UserAction.Continue);
                pass.WaitFor(Step.IdentificationErrorNoDevices);

                // The device is reconnected before Retry, so the repeated identification finds it,
                // the pass programs it, and progress becomes 1.
                pass.Handler.ConnectedDevice = device;
                pass.AnswerAt(Step.IdentificationErrorNoDevices, UserAction.Retry);

                Assert.Equal(ExecutionDone.Stop, pass.WaitDone());
                Assert.Equal("350", device.Features[7001]);
                Assert.Equal(1, pass.Storage.BatchProgress);
            }
        }

        [Fact]
        public void ChangedConfigurationSourceEndsAWaitingPassForARestart()
        {
            using (var pass = new Pass(s => { }))
            {
                // As App subscribes StorageOnWorkflowConfigurationChanged -> ExecutorRestart.
                pass.Storage.WorkflowConfigurationChanged += (sender, e) => pass.Executor.Restart();
                // Waiting for OpenFile ensures the pass is waiting on the operator when the
                // configuration source changes.
                pass.WaitFor(Step.OpenFile);

                // This raises WorkflowConfigurationChanged, the handler restarts the executor, and
                // the pass ends with LocalSettingsChanged instead of Stop.
                pass.Storage.UseWorkflowConfigFile = true;

                Assert.Equal(ExecutionDone.LocalSettingsChanged, pass.WaitDone());
            }
        }

        // What App.LoadWorkflowConfiguration does in workflow configuration file mode.
        private static void LoadWorkflowConfiguration(WorkflowStorage storage, string file)
        {
            try
            {
                // A configurator exception marks the configuration invalid and keeps its message,
                // which the engine later shows on ConfigFileError. The validator is chosen by the
                // storage's communication type.
                WorkflowConfigurator.ConfigureStorageByWorkflowConfigurationFile(storage, file);
                WorkflowFileValidatorStrategy.GetWorkflowFileValidator(storage.CommunicationType).ValidateWorkflowFileForProtocol(storage.WorkflowConfiguration);
            }
            catch (WorkflowConfiguratorException ex)
            {
                storage.WorkflowConfiguration.IsValid = false;
                storage.WorkflowConfiguration.ErrorMessage = ex.Message;
            }
        }

        private string Write(string name, string content)
        {
            var path = Path.Combine(this._folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        private void ChooseFeatureFile(Pass pass, string file = null)
        {
            // No scanner is passed, because only the file-dialog path is used here.
            var page = new StartupPageViewModel(pass.Storage, new ChosenFileDialog(file ?? this._featureFile), null);
            // Opening the file is itself the answer at OpenFile, since the command writes the
            // chosen file and Continue into storage.
            pass.AnswerAt(Step.OpenFile, () => page.ShowOpenFileCommand.Execute(null));
        }

        /// <summary>
        /// The user in the file dialog.
        /// </summary>
        private sealed class ChosenFileDialog : IFileSystemService
        {
            private readonly string _path;

            public ChosenFileDialog(string path)
            {
                this._path = path;
            }

            public string GetFileLocation(string defaultPath, string filter)
            {
                return this._path;
            }
        }

        /// <summary>
        /// A pass as App runs it; the protocol page is built at ControlCenter on the executor thread (as MainViewModel's
        /// Dispatcher.Invoke does). Waits for steps through StorageChangedEvent.
        /// </summary>
        private sealed class Pass : IDisposable
        {
            /// <summary>
            /// Every wait in a pass is bounded by this limit, after which the test fails and names
            /// what it was waiting for.
            /// </summary>
            private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

            /// <summary>
            /// Guards _done and _answersTaken across the executor thread and the test thread. Every
            /// change goes through Signal, so waiters are woken.
            /// </summary>
            private readonly object _gate = new object();

            private ExecutionDone? _done;

            /// <summary>
            /// Counts executor log messages that start with "Answer ". AnswerAt compares the count
            /// before and after to know its answer was consumed.
            /// </summary>
            private int _answersTaken;

            public Pass(Action<WorkflowStorage> configure)
            {
                this.Storage = new WorkflowStorageFactory().GetWorkflowStorage();
                // Configuration runs before the storage event is hooked and before the executor
                // exists, so the engine starts with these settings in place.
                configure(this.Storage);
                this.Storage.StorageChangedEvent += this.OnStorageChanged;
                this.Executor = new WorkflowExecutorFactory().GetExecutor(this.Storage, true, ExecutionDone.Stop);
                this.Executor.Done += (sender, e) => this.Signal(() => this._done = e.ExectionDoneReason);
                this.Executor.LoggableEvent += (sender, e) => this.Signal(() => this._answersTaken += e.Message.StartsWith("Answer ") ? 1 : 0);
                // The executor runs on its own thread, which leaves the test thread free to wait
                // and answer.
                Utility.Threading.ThreadedExecution(() => this.Executor.Start(), "ExecutorThread");
            }

            public WorkflowStorage Storage { get; }

            public WorkflowExecutor Executor { get; }

            public Action<Step> OnStep { get; set; } = step => { };

            public VirtualDaliHandler Handler => (VirtualDaliHandler)this.Storage.CommunicationManager.GetCommunicationHandler(CommType.Dali);

            public void WaitFor(Step step)
            {
                this.Until(() => this.Storage.CurrentStep == step, Timeout, "step " + step + ", at " + this.Storage.CurrentStep);
            }

            public void AnswerAt(Step step, UserAction action)
            {
                this.AnswerAt(step, () => this.Storage.UserAction = action);
            }

            /// <summary>
            /// Gives the answer once the step is shown and waits until the engine takes it.
            /// </summary>
            public void AnswerAt(Step step, Action give)
            {
                this.WaitFor(step);
                // Snapshot before giving the answer, so only a later "Answer " log counts. For
                // example, a count of 3 must reach 4.
                var taken = this._answersTaken;
                give();
                this.Until(() => this._answersTaken > taken, Timeout, "the engine to take the answer at " + step);
            }

            public ExecutionDone WaitDone()
            {
                this.Until(() => this._done.HasValue, Timeout, "the end of the pass, at " + this.Storage.CurrentStep);
                return this._done.Value;
            }

            public void Dispose()
            {
                // Shutdown followed by a wait for Done ensures the executor thread has finished
                // before the test's folder is deleted.
                this.Executor.Shutdown();
                this.Until(() => this._done.HasValue, Timeout, "the executor to end");
            }

            private void OnStorageChanged(object sender, EventArgs e)
            {
                var step = this.Storage.CurrentStep;
                // Builds the connection page at ControlCenter, but only when there is at most one
                // serial port.
                if (step == Step.ControlCenter && SerialPort.GetPortNames().Length <= 1)
                {
                    // More ports would open the connection settings window (WPF), which cannot load here.
                    new PrepareSystemViewModel(this.Storage);
                }

                // The OnStep hook runs on the executor thread before any waiter wakes. The empty
                // Signal then wakes waiters to re-check CurrentStep.
                this.OnStep(step);
                this.Signal(() => { });
            }

            private void Signal(Action change)
            {
                lock (this._gate)
                {
                    change();
                    Monitor.PulseAll(this._gate);
                }
            }

            private void Until(Func<bool> condition, TimeSpan timeout, string what)
            {
                var end = DateTime.UtcNow + timeout;
                lock (this._gate)
                {
                    // Monitor.Wait releases the gate while waiting, and the loop re-checks after
                    // each pulse. It fails once the deadline has passed, or when a wait times out
                    // and the condition is still false.
                    while (!condition())
                    {
                        var left = end - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero || !Monitor.Wait(this._gate, left) && !condition())
                        {
                            Assert.Fail("Timed out waiting for " + what);
                        }
                    }
                }
            }
        }
    }
}
