/*
 * Shows a single-selection open-file dialog with the given filter and returns the chosen path, or
 * null when the dialog is cancelled or closed.
 */
using MultiOneWorkflowCore;
using System.Windows.Forms;

namespace MultiOneWorkflowGUI.Services
{
    public class FileSelectionService : IFileSystemService
    {
        public string GetFileLocation(string defaultPath, string filter)
        {
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = string.Empty,
                Multiselect = false,
                Filter = filter,
                FilterIndex = 1
            };

            var result = dlg.ShowDialog();

            return result == true ? dlg.FileName : null;
        }
    }
}
