namespace MultiOneWorkflowGUI.Views.Preferences
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for the ConfigurationPreferencesView.
    /// </summary>
    public partial class ConfigurationPreferencesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationPreferencesView" /> class.
        /// </summary>
        public ConfigurationPreferencesView()
        {
            // InitializeComponent loads the markup and creates the named controls; nothing on this
            // view can be used before it has run.
            this.InitializeComponent();
        }
    }
}
