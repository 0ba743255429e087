namespace MultiOneWorkflowGUI.Commands
{
    using Activities;

    using Languages.Resources;

    using MultiOneWorkflowCore;

    using MultiOneWorkflowGUI.ViewModels;

    /// <summary>
    /// Lets the user pick a feature file (*.xml) or scheduler file (*.mos) and hands it to the workflow.
    /// </summary>
    public class ShowOpenFileWindowCommand
    {
        /// <summary>
        /// Shows the open file dialog. A cancelled dialog changes nothing; a chosen file is stored by its
        /// extension and the workflow is told to continue.
        /// </summary>
        /// <param name="storage">The workflow storage that receives the file.</param>
        /// <param name="fileSystemService">The service showing the dialog.</param>
        public void Execute(WorkflowStorage storage, IFileSystemService fileSystemService)
        {
            string filter = $"{WorkflowStrings.ShowOpenFileWindowCommand_FeatureFiles}|*.xml|{WorkflowStrings.PreferencesViewModel_MultiOneSchedulerFile}|*.mos";
            string path = fileSystemService.GetFileLocation(storage.FileLocation, filter);
            if (path == null)
            {
                return;
            }

            ViewModel.SetConfigurationTypeAndFilePath(storage, path);
            storage.UserAction = UserAction.Continue;
        }
    }
}
