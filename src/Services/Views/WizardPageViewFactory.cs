/*
 * Maps a workflow step to the wizard page that shows it. GetView builds a new page for each call,
 * passing the shared storage to every page; only the open-file page also gets the file system and
 * scanning services, and only the combined-feature-failure page gets the extra message. Several
 * steps share one page type, and any step not listed falls to a default page, so a new step shows
 * that page until it is mapped here.
 */
using MultiOneWorkflowCore;

namespace MultiOneWorkflowGUI.Services.Views
{
    class WizardPageViewFactory
    {
        /// <summary>
        /// Held for the factory's lifetime and handed to every page it creates, so all pages read
        /// and write the same workflow state.
        /// </summary>
        private readonly WorkflowStorage _storage;
        /// <summary>
        /// Used only when building the open-file page, together with the scanning service.
        /// </summary>
        private readonly IFileSystemService _fileSystemService;
        private readonly IScanningService _scanningService;

        internal WizardPageViewFactory(WorkflowStorage storage, IFileSystemService fileSystemService, IScanningService scanningService)
        {
            _storage = storage;
            _fileSystemService = fileSystemService;
            _scanningService = scanningService;
        }

        /// <summary>
        /// guiMessage is optional and ignored for every step except CombinedFeatureFailure; for
        /// example, passing a message with Step.ProgramError has no effect.
        /// </summary>
        internal WizardPageBaseView GetView(Step step, string guiMessage = null)
        {
            switch (step)
            {
                case Step.SystemError :
                    return new SystemErrorView(_storage);

                case Step.GeneratingExportingLabelData :
                    return new GeneratingExportingLabelDataView(_storage);

                // Generic label-data errors and user-input errors in label data both show the same
                // error page.
                case Step.GenericLabelDataError :
                case Step.LabelDataUserInputError :
                    return new GenericLabelDataErrorView(_storage);

                case Step.ConfigFileError :
                    return new ConfigFileErrorView(_storage);

                case Step.WaitingForConnectedDevice :
                    return new WaitForConnectedDeviceView(_storage);

                // Waiting for a key press and waiting for a device both show the
                // identifying-device page.
                case Step.WaitForKeyPress :
                case Step.WaitForDevice :
                    return new IdentifyingDeviceView(_storage);

                case Step.IdentificationErrorNoDevices :
                    return new IdentificationErrorNoDevicesView(_storage);
                // Unsupported devices found during identification and devices reported as not
                // supported share one page.
                case Step.IdentificationErrorUnsupportedDevice :
                case Step.DeviceNotSupported :
                    return new IdentificationUnsupportedDeviceView(_storage);
                case Step.IdentificationErrorMultipleDevices :
                    return new IdentificationErrorMultipleDevicesView(_storage);
                case Step.IdentificationErrorCollisionOnShortAddress :
                    return new IdentificationCollisionOnShortAddressView(_storage);
                case Step.IdentificationErrorResettingShortAddresses :
                    return new IdentificationResettingAddressesView(_storage);

                case Step.ConvertFeatureDataError :
                    return new ConvertFeatureDataErrorView(_storage);

                case Step.TraceabilityError :
                    return new TraceabilityErrorView(_storage);

                // Both finished-programming steps show the write-feature-data page, whether or not
                // a wait came before.
                case Step.FinishedProgrammingAfterWait :
                case Step.FinishedProgramming :
                    return new WriteFeatureDataView(_storage);

                case Step.FinishingCommunicationError :
                    return new FinalizingCommunicationErrorView(_storage);

                case Step.ProgramError :
                    return new WriteErrorView(_storage);
                
                case Step.ProgramFailedFeatureMismatch :
                    return new FeatureDataDoesNotMatchDeviceView(_storage);

                case Step.DoneAndWaitForDevice :
                    return new DoneAndConnectNextDeviceView(_storage);

                case Step.FileError :
                    return new FileErrorView(_storage);
                case Step.FeatureMismatchError:
                    return new FeatureMismatchErrorView(_storage);
                case Step.DeviceInfoMismatchError :
                    return new DeviceInfoMismatchErrorView(_storage);
                case Step.OwpPasswordFailure :
                    return new OwpPasswordFailureView(_storage);
                // The only page built with the message, so the text it shows can come from the
                // caller rather than fixed resources.
                case Step.CombinedFeatureFailure :
                    return new CombinedFeatureFailureView(_storage, guiMessage);

                case Step.DoneAndWaitForDeviceLeave :
                    return new DoneAndWaitForDeviceLeaveView(_storage);

                case Step.WaitForNewDevice :
                    return new WaitForDevicePresentView(_storage);

                case Step.EnterBatchSize :
                    return new EnterBatchSizeView(_storage);

                case Step.AddSpecificLabelData:
                    return new AddSpecificLabelDataView(_storage);

                case Step.FinishBatch :
                    return new FinishBatchView(_storage);

                case Step.DatabaseError :
                    return new DatabaseErrorView(_storage);

                case Step.PrinterModuleError:
                    return new PrinterModuleErrorView(_storage);

                case Step.ReadingFeatureData:
                    return new ReadFeatureDataView(_storage);

                case Step.SchedulerFileError :
                    return new SchedulerErrorView(_storage);

                case Step.RunSchedulerError :
                    return new RunSchedulerView(_storage);

                case Step.FeatureReadError :
                    return new ReadErrorView(_storage);

                case Step.EcoFactoryLinkError :
                    return new EcoFactoryLinkErrorView(_storage);

                case Step.UniqueDeviceIdCheckFailed :
                    return new UniqueDeviceIdCheckErrorView(_storage);

                case Step.CheckDevicePresentError :
                    return new CheckDevicePresentErrorView(_storage);  

                // Both program-failed steps, plain and while finishing communication, share this
                // page.
                case Step.ProgramFailed :
                case Step.ProgramFailedFinishingComm :
                    return new SetFeatureWriteFlagsMultiOneDirtyBitsInvalidView(_storage);

                case Step.DataLoggingError :
                    return new DataLoggingErrorView(_storage);

                // Needs the file system and scanning services so the page can open a feature file
                // or take one from a barcode scan.
                case Step.OpenFile :
                    return new SingleShotOpenFileView(_storage, _fileSystemService, _scanningService);

                case Step.ConnectionError :
                    return new ConnectionErrorView(_storage);

                case Step.UpdatingPolicy :
                    return new PolicyErrorView(_storage);

                case Step.PrintingLabel :
                    return new PrintingErrorView(_storage);

                case Step.CheckingIfDatabaseIsUpToDate :
                    return new DeviceComparisonErrorView(_storage);

                case Step.VerifyData :
                    return new VerifyFeatureDataView(_storage);

                case Step.VerifyFailed :
                    return new VerifyErrorView(_storage);

                //2 failure cases that share a view
                case Step.ProjectError :
                case Step.ExportingInternalFiles :
                    return new ProjectFileErrorView(_storage);

                // Catches every step not listed above, so this method always returns a page and
                // never null.
                default :
                    return new DefaultView(_storage);
            }
        }
    }
}
