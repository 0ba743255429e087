namespace MultiOneWorkflowGUI.Views.Preferences
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for the DataLoggingPreferencesView.
    /// </summary>
    public partial class DataLoggingPreferencesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataLoggingPreferencesView" /> class.
        /// </summary>
        public DataLoggingPreferencesView()
        {
            // InitializeComponent loads the markup and creates the named controls; nothing on this
            // view can be used before it has run.
            this.InitializeComponent();
        }
    }
}
