/*
 * Page for choosing a file for a single-shot run. Its view model is built from the file-system and
 * scanning services, and its template has a cancel action and ShowOpenFileCommand.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class SingleShotOpenFileView : WizardPageBaseView
    {
        #region Fields

        private readonly IScanningService _scanningService;
        private readonly IFileSystemService _fileSystemService;

        #endregion

        #region Constructors

        public SingleShotOpenFileView(WorkflowStorage storage, IFileSystemService fileSystemService, IScanningService scanningService) : base(storage)
        {
            _fileSystemService = fileSystemService;
            _scanningService = scanningService;

            // Constructing the page clears both file locations in the storage, so any earlier
            // selection is gone before a new file is picked.
            storage.FileLocation = string.Empty;
            storage.SingleShotSchedulerFileLocation = string.Empty;
        }
        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                // This GenericViewModel overload takes the two services instead of a feedback type
                // and message.
                GenericViewModel viewModel = new GenericViewModel(Storage, _fileSystemService, _scanningService);

                return GetSingleShotTemplateViewWithCancel(viewModel, viewModel.ShowOpenFileCommand);
            }
        }

        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => false;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
