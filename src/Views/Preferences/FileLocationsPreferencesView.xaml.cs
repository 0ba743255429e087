namespace MultiOneWorkflowGUI.Views.Preferences
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for the FileLocationsPreferencesView.
    /// </summary>
    public partial class FileLocationsPreferencesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileLocationsPreferencesView" /> class.
        /// </summary>
        public FileLocationsPreferencesView()
        {
            // InitializeComponent loads the markup and creates the named controls; nothing on this
            // view can be used before it has run.
            this.InitializeComponent();
        }
    }
}
