namespace MultiOneWorkflowGUI.Models
{
    using System.Reflection;

    /// <summary>
    /// Information about the running program, shown in the About dialog.
    /// </summary>
    public class ApplicationInformation
    {
        /// <summary>
        /// Gets the version of the program assembly, e.g. "1.0.0.0".
        /// </summary>
        public string Version
        {
            get
            {
                return typeof(ApplicationInformation).Assembly.GetName().Version.ToString();
            }
        }
    }
}
