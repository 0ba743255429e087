// Stand-in for the outside library "ActivitiesExecutor": the workflow engine. A WorkflowExecutor runs
// one workflow pass against the WorkflowStorage on the thread that calls Start(): it sets the step the
// program shows, waits for the operator's answers, reads the feature file, identifies, programs and
// verifies the virtual device of the communication stand-in, writes the scheduler file to it and
// writes the data logging and label data files. Then it raises Done.
namespace ActivitiesExecutor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;

    using Activities;

    using CommLayerInterface;

    using FeaturesHandler;

    using MultiOneWorkflowCore;

    /// <summary>
    /// Why an executor ended.
    /// </summary>
    public enum ExecutionDone
    {
        /// <summary>
        /// The workflow pass ended.
        /// </summary>
        Stop,

        /// <summary>
        /// The pass was ended because the local settings changed (<see cref="WorkflowExecutor.Restart" />).
        /// </summary>
        LocalSettingsChanged,

        /// <summary>
        /// The pass was ended because the program shuts down (<see cref="WorkflowExecutor.Shutdown" />).
        /// </summary>
        Shutdown
    }

    /// <summary>
    /// Arguments of <see cref="WorkflowExecutor.Done" />.
    /// </summary>
    public class ExecutorDoneEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutorDoneEventArgs" /> class.
        /// </summary>
        /// <param name="reason">Why the executor ended.</param>
        public ExecutorDoneEventArgs(ExecutionDone reason)
        {
            this.ExectionDoneReason = reason;
        }

        /// <summary>
        /// Gets why the executor ended.
        /// </summary>
        public ExecutionDone ExectionDoneReason { get; private set; }
    }

    /// <summary>
    /// Arguments of <see cref="WorkflowExecutor.LoggableEvent" />: one line for the program's log.
    /// </summary>
    public class LoggableEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoggableEventArgs" /> class, stamped with the current time.
        /// </summary>
        /// <param name="level">The level of the message.</param>
        /// <param name="message">The message.</param>
        public LoggableEventArgs(Levels level, string message)
        {
            this.Level = level;
            this.Message = message;
            this.TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// The levels of a message.
        /// </summary>
        public enum Levels
        {
            /// <summary>
            /// Progress of the workflow.
            /// </summary>
            Info,

            /// <summary>
            /// A failed step.
            /// </summary>
            Error
        }

        /// <summary>
        /// Gets the level of the message.
        /// </summary>
        public Levels Level { get; private set; }

        /// <summary>
        /// Gets the time the message was made.
        /// </summary>
        public DateTime TimeStamp { get; private set; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message { get; private set; }
    }

    /// <summary>
    /// Runs one workflow pass. <see cref="Start" /> blocks until the pass ends; <see cref="Restart" /> and
    /// <see cref="Shutdown" /> only signal it, the pass then ends at its next wait.
    /// </summary>
    public class WorkflowExecutor
    {
        /// <summary>
        /// The storage the pass reads its settings from and reports its steps to.
        /// </summary>
        private readonly WorkflowStorage _storage;

        /// <summary>
        /// True for the first executor of the program: it sets up the communication.
        /// </summary>
        private readonly bool _startup;

        /// <summary>
        /// Set by <see cref="Restart" /> and <see cref="Shutdown" />; ends every wait of the pass.
        /// </summary>
        private readonly ManualResetEvent _abort = new ManualResetEvent(false);

        /// <summary>
        /// Guards <see cref="_reason" />, <see cref="_finished" /> and the abort handle.
        /// </summary>
        private readonly object _signalLock = new object();

        /// <summary>
        /// The reason <see cref="Done" /> will report.
        /// </summary>
        private ExecutionDone _reason = ExecutionDone.Stop;

        /// <summary>
        /// True once the pass has ended.
        /// </summary>
        private bool _finished;

        /// <summary>
        /// The device identified for the current device round.
        /// </summary>
        private VirtualDevice _device;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowExecutor" /> class.
        /// </summary>
        /// <param name="storage">The workflow storage.</param>
        /// <param name="startup">True for the first executor of the program.</param>
        /// <param name="previousReason">Why the previous executor ended; every pass of this stand-in starts alike.</param>
        public WorkflowExecutor(WorkflowStorage storage, bool startup, ExecutionDone previousReason)
        {
            this._storage = storage;
            this._startup = startup;
        }

        /// <summary>
        /// Raised once, on the executor thread, when the pass has ended.
        /// </summary>
        public event EventHandler<ExecutorDoneEventArgs> Done;

        /// <summary>
        /// Raised for each step and each failure of the pass.
        /// </summary>
        public event EventHandler<LoggableEventArgs> LoggableEvent;

        /// <summary>
        /// Gets the features of the chosen feature file (none for a scheduler file).
        /// </summary>
        private IList<ConfigFileFeature> FileFeatures
        {
            get
            {
                var data = this._storage.FeatureConfigFileData;
                return data == null || data.Features == null ? new List<ConfigFileFeature>() : data.Features;
            }
        }

        /// <summary>
        /// Gets the scheduler file to write to each device: the chosen .mos file, else the one of the preferences.
        /// </summary>
        private string SchedulerFile
        {
            get
            {
                return this._storage.ConfigurationType == DeviceConfigurationType.BatchSchedulerFile
                           ? this._storage.SingleShotSchedulerFileLocation
                           : this._storage.SchedulerFileLocation;
            }
        }

        /// <summary>
        /// Runs one workflow pass on the calling thread, then raises <see cref="Done" />.
        /// </summary>
        public void Start()
        {
            try
            {
                this.RunPass();
            }
            catch (Exception ex)
            {
                this.ReportUnexpectedFailure(ex);
            }

            ExecutionDone reason;
            lock (this._signalLock)
            {
                this._finished = true;
                reason = this._reason;
                this._abort.Dispose();
            }

            this.Log(LoggableEventArgs.Levels.Info, "Workflow pass ended: " + reason);
            this.Done?.Invoke(this, new ExecutorDoneEventArgs(reason));
        }

        /// <summary>
        /// Ends the pass at its next wait because the local settings changed; ignored once the pass has ended.
        /// </summary>
        public void Restart()
        {
            this.Signal(ExecutionDone.LocalSettingsChanged);
        }

        /// <summary>
        /// Ends the pass at its next wait because the program shuts down.
        /// </summary>
        public void Shutdown()
        {
            this.Signal(ExecutionDone.Shutdown);
        }

        /// <summary>
        /// Tells whether an exception is one that reading or writing a file raises for a bad path or content.
        /// </summary>
        private static bool IsFileProblem(Exception ex)
        {
            return ex is IOException || ex is UnauthorizedAccessException || ex is XmlException
                   || ex is ArgumentException || ex is NotSupportedException || ex is FormatException
                   || ex is OverflowException || ex is System.Security.SecurityException;
        }

        /// <summary>
        /// Quotes a CSV field when it holds a separator, a quote or a line break.
        /// </summary>
        private static string CsvField(string value)
        {
            value = value ?? string.Empty;
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Records the end reason (Shutdown wins over a restart) and ends the waits of the pass.
        /// </summary>
        private void Signal(ExecutionDone reason)
        {
            lock (this._signalLock)
            {
                if (this._finished || this._reason == ExecutionDone.Shutdown)
                {
                    return;
                }

                this._reason = reason;
                this._abort.Set();
            }
        }

        /// <summary>
        /// The pass: communication setup (first executor only), configuration check, file choice and
        /// reading, batch data, then one round per device until the mode ends the pass.
        /// </summary>
        private void RunPass()
        {
            if (this._abort.WaitOne(0))
            {
                return;
            }

            if (this._startup)
            {
                this.SetUpCommunication();
            }

            if (!this._storage.WorkflowConfiguration.IsValid)
            {
                this.ShowError(Step.ConfigFileError, this._storage.WorkflowConfiguration.ErrorMessage);
                this.WaitForUserAction();
                return;
            }

            if (!this.OpenFile() || !this.ReadChosenFile() || !this.EnterBatchData())
            {
                return;
            }

            while (this.ConfigureDevice())
            {
                this._storage.BatchProgress++;
                this.Log(LoggableEventArgs.Levels.Info, string.Format("Device done ({0}/{1})", this._storage.BatchProgress, this._storage.BatchSize));
                switch (this._storage.ConfigurationMode)
                {
                    case DeviceConfigurationMode.SingleShot:
                        return;
                    case DeviceConfigurationMode.Batch when this._storage.BatchProgress >= this._storage.BatchSize:
                        this.SetStep(Step.FinishBatch);
                        this.WaitForUserAction();
                        return;
                }

                this.SetStep(Step.DoneAndWaitForDevice);
                if (this.WaitForUserAction() != UserAction.Continue)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Step 1: creates the communication manager, lets the program choose the protocol (step
        /// ControlCenter) and connects the manager to the chosen protocol, interface and port.
        /// </summary>
        private void SetUpCommunication()
        {
            this._storage.CommunicationManager = new CommunicationManager();
            this.SetStep(Step.ControlCenter);
            try
            {
                this._storage.CommunicationManager.SwitchConnection(this._storage.CommunicationType, this._storage.SelectedInterface, this._storage.SelectedPort);
                this.Log(
                    LoggableEventArgs.Levels.Info,
                    string.Format("Connection: {0}, {1}, {2}", this._storage.CommunicationType, this._storage.SelectedInterface, this._storage.SelectedPort));
            }
            catch (ArgumentException ex)
            {
                // Not fatal: identification reports the missing interface with a Retry page.
                this.Log(LoggableEventArgs.Levels.Error, "Connection failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Step 3: waits on step OpenFile until a file is chosen or scanned.
        /// </summary>
        /// <returns>False when the pass ends.</returns>
        private bool OpenFile()
        {
            this.SetStep(Step.OpenFile);
            return this.WaitForUserAction() == UserAction.Continue;
        }

        /// <summary>
        /// Step 4: reads the chosen feature file into the storage, or checks that the chosen scheduler file can be read.
        /// </summary>
        /// <returns>False when the pass ends.</returns>
        private bool ReadChosenFile()
        {
            this._storage.FeatureConfigFileData = null;
            this._storage.DeviceInfoInFile = false;
            switch (this._storage.ConfigurationType)
            {
                case DeviceConfigurationType.SingleDeviceConfiguratorFile:
                    this.SetStep(Step.ReadingFeatureData);
                    var path = this._storage.FileLocation;
                    try
                    {
                        var data = ReadFeatureFile(path);
                        this._storage.FeatureConfigFileData = data;
                        this._storage.DeviceInfoInFile = data.DeviceInfo != null;
                        this.Log(LoggableEventArgs.Levels.Info, string.Format("Read {0} features from {1}", data.Features.Count, path));
                        return true;
                    }
                    catch (Exception ex) when (IsFileProblem(ex))
                    {
                        return this.FailAndEnd(Step.FileError, string.Format("The feature file \"{0}\" cannot be read: {1}", path, ex.Message));
                    }

                case DeviceConfigurationType.BatchSchedulerFile:
                    return this.RunStep(this.CheckSchedulerFile);

                default:
                    return this.FailAndEnd(Step.FileError, "The chosen file is neither a feature file (.xml) nor a scheduler file (.mos).");
            }
        }

        /// <summary>
        /// Reads a feature file: &lt;FeatureConfiguration&gt; with an optional &lt;DeviceInfo DeviceName DeviceVersion/&gt;
        /// and &lt;Feature Id ShortName LongName&gt;value&lt;/Feature&gt; elements. Registers each feature's names.
        /// </summary>
        private static FeatureConfigFileData ReadFeatureFile(string path)
        {
            var root = XDocument.Load(path).Root;
            if (root == null || root.Name.LocalName != "FeatureConfiguration")
            {
                throw new FormatException("the root element is not <FeatureConfiguration>");
            }

            var data = new FeatureConfigFileData { Features = new List<ConfigFileFeature>() };
            var deviceInfo = root.Element("DeviceInfo");
            if (deviceInfo != null)
            {
                data.DeviceInfo = new ConfigFileDeviceInfo
                    {
                        DeviceName = (string)deviceInfo.Attribute("DeviceName") ?? string.Empty,
                        DeviceVersion = (string)deviceInfo.Attribute("DeviceVersion") ?? string.Empty
                    };
            }

            foreach (var element in root.Elements("Feature"))
            {
                var id = (string)element.Attribute("Id");
                if (id == null)
                {
                    throw new FormatException("a <Feature> element has no Id");
                }

                var feature = new ConfigFileFeature
                    {
                        FeatureId = int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture),
                        ShortName = (string)element.Attribute("ShortName") ?? id,
                        LongName = (string)element.Attribute("LongName") ?? id,
                        Value = element.Value.Trim()
                    };
                Utility.FeatureSet.Register(feature.FeatureId, feature.ShortName, feature.LongName);
                data.Features.Add(feature);
            }

            return data;
        }

        /// <summary>
        /// Checks that the chosen scheduler file can be read.
        /// </summary>
        private Failure CheckSchedulerFile()
        {
            try
            {
                File.ReadAllBytes(this._storage.SingleShotSchedulerFileLocation);
                return null;
            }
            catch (Exception ex) when (IsFileProblem(ex))
            {
                return new Failure(Step.SchedulerFileError, string.Format("The scheduler file \"{0}\" cannot be read: {1}", this._storage.SingleShotSchedulerFileLocation, ex.Message), true);
            }
        }

        /// <summary>
        /// Step 5: asks the batch size in Batch mode and the specific label data when label data needs it.
        /// </summary>
        /// <returns>False when the pass ends.</returns>
        private bool EnterBatchData()
        {
            if (this._storage.ConfigurationMode == DeviceConfigurationMode.Batch)
            {
                this._storage.BatchProgress = 0;
                this.SetStep(Step.EnterBatchSize);
                if (this.WaitForUserAction() != UserAction.Continue)
                {
                    return false;
                }
            }

            if (this._storage.LabelDataEnabled && this._storage.LabelPrintingSpecificData)
            {
                this.SetStep(Step.AddSpecificLabelData);
                return this.WaitForUserAction() == UserAction.Continue;
            }

            return true;
        }

        /// <summary>
        /// Step 6: one device round: wait for the device, identify, write and verify, schedule, data logging, label data.
        /// </summary>
        /// <returns>False when the pass ends.</returns>
        private bool ConfigureDevice()
        {
            this._device = null;
            this.SetStep(Step.WaitingForConnectedDevice);
            if (this.WaitForUserAction() != UserAction.Continue)
            {
                return false;
            }

            return this.RunStep(this.Identify)
                   && this.RunStep(this.WriteAndVerify)
                   && (string.IsNullOrEmpty(this.SchedulerFile) || this.RunStep(this.WriteSchedule))
                   && (!this._storage.DataLoggingEnabled || this.RunStep(this.WriteDataLog))
                   && (!this._storage.LabelDataEnabled || this.RunStep(this.WriteLabelData));
        }

        /// <summary>
        /// Identifies the device on the virtual interface and checks it against the supported
        /// devices and, with CheckDeviceModel, against the device info of the feature file.
        /// </summary>
        private Failure Identify()
        {
            this.SetStep(Step.WaitForDevice);
            var handler = this.GetDeviceHandler();
            if (handler == null || handler.GetConnectionStatus().InterfaceConnectionStatus == InterfaceConnectionStatus.Disconnected)
            {
                return new Failure(Step.IdentificationErrorNoDevices, "The interface is not connected. Check the connection settings and retry.", false);
            }

            var device = handler.ConnectedDevice;
            if (device == null)
            {
                return new Failure(Step.IdentificationErrorNoDevices, "No device was found. Connect a device and retry.", false);
            }

            this._device = device;
            this.Log(LoggableEventArgs.Levels.Info, string.Format("Identified {0} {1} ({2})", device.DeviceName, device.DeviceVersion, device.UniqueId));
            var supported = this._storage.SupportedDevices;
            if (supported != null && !supported.Contains(device.DeviceName, StringComparer.OrdinalIgnoreCase))
            {
                return new Failure(Step.IdentificationErrorUnsupportedDevice, string.Format("The device \"{0}\" is not in the list of supported devices.", device.DeviceName), true);
            }

            var deviceInfo = this._storage.FeatureConfigFileData?.DeviceInfo;
            if (this._storage.WorkflowConfiguration.CheckDeviceModel && deviceInfo != null
                && !string.Equals(deviceInfo.DeviceName, device.DeviceName, StringComparison.OrdinalIgnoreCase))
            {
                return new Failure(Step.DeviceInfoMismatchError, string.Format("The device \"{0}\" is not the device \"{1}\" of the feature file.", device.DeviceName, deviceInfo.DeviceName), true);
            }

            return null;
        }

        /// <summary>
        /// Writes the features of the file to the device and, with WriteAndVerify, reads them back and compares.
        /// </summary>
        private Failure WriteAndVerify()
        {
            this.SetStep(Step.FinishedProgramming);
            var features = this.FileFeatures;
            foreach (var feature in features)
            {
                this._device.Features[feature.FeatureId] = feature.Value;
            }

            this._storage.FeaturesWrittenToDevice = features.Cast<IFeatureInfo>().ToList();
            if (!this._storage.WorkflowConfiguration.WriteAndVerify)
            {
                return null;
            }

            this.SetStep(Step.VerifyData);
            var readBack = this.GetDeviceHandler()?.ConnectedDevice?.Features ?? new Dictionary<int, string>();
            this._storage.ReadDevice = new ReadDeviceData
                {
                    Features = readBack.Select(pair => new ReadDeviceFeature { FeatureId = pair.Key, FeatureIdExtension = string.Empty, Value = pair.Value }).ToList()
                };
            var differing = features.Where(feature => !readBack.TryGetValue(feature.FeatureId, out var read) || read != feature.Value).Select(feature => feature.ShortName).ToList();
            return differing.Count == 0
                       ? null
                       : new Failure(Step.VerifyFailed, "The values read back differ for: " + string.Join(", ", differing), true);
        }

        /// <summary>
        /// Writes the configured scheduler file to the device (step RunSchedulerError: "executing schedule").
        /// </summary>
        private Failure WriteSchedule()
        {
            this.SetStep(Step.RunSchedulerError);
            var path = this.SchedulerFile;
            try
            {
                this._device.Schedule = File.ReadAllBytes(path);
                return null;
            }
            catch (Exception ex) when (IsFileProblem(ex))
            {
                return new Failure(Step.SchedulerFileError, string.Format("The schedule \"{0}\" cannot be written: {1}", path, ex.Message), true);
            }
        }

        /// <summary>
        /// Appends one CSV line for the device (time, device name, unique id, id=value per feature) to
        /// the data logging file of the chosen generation frequency.
        /// </summary>
        private Failure WriteDataLog()
        {
            var now = DateTime.Now;
            string fileName;
            switch (this._storage.DataLoggingFileGenerationFrequency)
            {
                case DataLoggingFileGenerationFrequency.PerWeek:
                    var week = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(now, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                    fileName = string.Format(CultureInfo.InvariantCulture, "DataLog_{0:yyyy}-W{1:00}.csv", now, week);
                    break;
                case DataLoggingFileGenerationFrequency.PerMonth:
                    fileName = string.Format(CultureInfo.InvariantCulture, "DataLog_{0:yyyy-MM}.csv", now);
                    break;
                case DataLoggingFileGenerationFrequency.PerBatch:
                    if (string.IsNullOrEmpty(this._storage.DataLoggingBatchFileName))
                    {
                        this._storage.DataLoggingBatchFileName = string.Format(CultureInfo.InvariantCulture, "DataLog_Batch_{0:yyyy-MM-dd_HHmmss}.csv", now);
                    }

                    fileName = this._storage.DataLoggingBatchFileName;
                    break;
                case DataLoggingFileGenerationFrequency.PerDevice:
                    fileName = string.Format(CultureInfo.InvariantCulture, "DataLog_{0:yyyy-MM-dd_HHmmss_fff}_{1}.csv", now, this._device.UniqueId);
                    break;
                default:
                    fileName = string.Format(CultureInfo.InvariantCulture, "DataLog_{0:yyyy-MM-dd}.csv", now);
                    break;
            }

            var fields = new List<string> { now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), this._device.DeviceName, this._device.UniqueId };
            fields.AddRange(this.FileFeatures.Select(feature => string.Format(CultureInfo.InvariantCulture, "{0}={1}", feature.FeatureId, feature.Value)));
            return this.WriteFile(
                this._storage.DataLoggingFileLocation,
                fileName,
                string.Join(",", fields.Select(CsvField)) + Environment.NewLine,
                true,
                Step.DataLoggingError,
                "data logging");
        }

        /// <summary>
        /// Writes one label data file for the device with the specific label data and, if chosen, its unique id.
        /// </summary>
        private Failure WriteLabelData()
        {
            this.SetStep(Step.GeneratingExportingLabelData);
            var text = new StringBuilder();
            text.AppendLine("DeviceName=" + this._device.DeviceName);
            if (this._storage.LabelPrintingSpecificData)
            {
                text.AppendLine("SpecificData1=" + this._storage.SpecificLabelDataValue1);
                text.AppendLine("SpecificData2=" + this._storage.SpecificLabelDataValue2);
            }

            if (this._storage.LabelPrintingIncludeUniqueIdOfDevice)
            {
                text.AppendLine("UniqueId=" + this._device.UniqueId);
            }

            var fileName = string.Format(CultureInfo.InvariantCulture, "LabelData_{0:yyyy-MM-dd_HHmmss_fff}.txt", DateTime.Now);
            return this.WriteFile(this._storage.LabelDataLocation, fileName, text.ToString(), false, Step.GenericLabelDataError, "label data");
        }

        /// <summary>
        /// Writes (or appends) a text file in a folder, creating the folder.
        /// </summary>
        private Failure WriteFile(string folder, string fileName, string text, bool append, Step errorStep, string what)
        {
            if (string.IsNullOrEmpty(folder))
            {
                return new Failure(errorStep, string.Format("No folder is set for the {0} files.", what), true);
            }

            var path = Path.Combine(folder, fileName);
            try
            {
                Directory.CreateDirectory(folder);
                if (append)
                {
                    File.AppendAllText(path, text, Encoding.UTF8);
                }
                else
                {
                    File.WriteAllText(path, text, Encoding.UTF8);
                }

                this.Log(LoggableEventArgs.Levels.Info, string.Format("Wrote {0} to {1}", what, path));
                return null;
            }
            catch (Exception ex) when (IsFileProblem(ex))
            {
                return new Failure(errorStep, string.Format("The {0} file \"{1}\" cannot be written: {2}", what, path, ex.Message), true);
            }
        }

        /// <summary>
        /// Gets the virtual interface of the current protocol, or null when there is none.
        /// </summary>
        private VirtualDaliHandler GetDeviceHandler()
        {
            var manager = this._storage.CommunicationManager;
            return manager == null || this._storage.CommunicationType == CommType.None
                       ? null
                       : manager.GetCommunicationHandler(this._storage.CommunicationType) as VirtualDaliHandler;
        }

        /// <summary>
        /// Runs a step until it succeeds; on failure shows its error page and waits: Retry repeats
        /// the step, Skip goes past it (where it can be skipped), anything else ends the pass.
        /// </summary>
        /// <returns>False when the pass ends.</returns>
        private bool RunStep(Func<Failure> step)
        {
            while (true)
            {
                var failure = step();
                if (failure == null)
                {
                    return true;
                }

                this.ShowError(failure.Step, failure.Message);
                var action = this.WaitForUserAction();
                if (action != UserAction.Retry)
                {
                    return action == UserAction.Skip && failure.CanSkip;
                }
            }
        }

        /// <summary>
        /// Shows an error page, waits for any answer and ends the pass.
        /// </summary>
        /// <returns>Always false.</returns>
        private bool FailAndEnd(Step step, string message)
        {
            this.ShowError(step, message);
            this.WaitForUserAction();
            return false;
        }

        /// <summary>
        /// Shows the system error page for a failure nothing else handles, and waits for an answer.
        /// </summary>
        private void ReportUnexpectedFailure(Exception ex)
        {
            try
            {
                this.FailAndEnd(Step.SystemError, "The workflow stopped unexpectedly: " + ex.Message);
            }
            catch (Exception inner)
            {
                this.Log(LoggableEventArgs.Levels.Error, "The workflow error could not be shown: " + inner.Message);
            }
        }

        /// <summary>
        /// Sets the current step and logs it.
        /// </summary>
        private void SetStep(Step step)
        {
            this.Log(LoggableEventArgs.Levels.Info, "Step " + step);
            this._storage.CurrentStep = step;
        }

        /// <summary>
        /// Sets the GUI message, then the error step, and logs both.
        /// </summary>
        private void ShowError(Step step, string message)
        {
            this.Log(LoggableEventArgs.Levels.Error, string.Format("Step {0}: {1}", step, message));
            this._storage.GuiMessage = message;
            this._storage.CurrentStep = step;
        }

        /// <summary>
        /// Waits for the operator's answer; <see cref="UserAction.None" /> when the pass is signalled to end.
        /// </summary>
        private UserAction WaitForUserAction()
        {
            var action = this._abort.WaitOne(0) ? UserAction.None : this._storage.WaitForUserAction(this._abort);
            this.Log(LoggableEventArgs.Levels.Info, "Answer " + action);
            return action;
        }

        /// <summary>
        /// Raises <see cref="LoggableEvent" />.
        /// </summary>
        private void Log(LoggableEventArgs.Levels level, string message)
        {
            this.LoggableEvent?.Invoke(this, new LoggableEventArgs(level, message));
        }

        /// <summary>
        /// A failed step: the error step to show, its message and whether Skip may go past it.
        /// </summary>
        private class Failure
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Failure" /> class.
            /// </summary>
            public Failure(Step step, string message, bool canSkip)
            {
                this.Step = step;
                this.Message = message;
                this.CanSkip = canSkip;
            }

            /// <summary>
            /// Gets the error step.
            /// </summary>
            public Step Step { get; private set; }

            /// <summary>
            /// Gets the message for the GUI.
            /// </summary>
            public string Message { get; private set; }

            /// <summary>
            /// Gets a value indicating whether Skip goes past the failed step.
            /// </summary>
            public bool CanSkip { get; private set; }
        }
    }
}
