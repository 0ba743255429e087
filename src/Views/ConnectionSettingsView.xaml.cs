namespace MultiOneWorkflowGUI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConnectionSettingsView.xaml
    /// </summary>
    public partial class ConnectionSettingsView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionSettingsView"/> class.
        /// </summary>
        public ConnectionSettingsView()
        {
            // Only loads the XAML; nothing here fills ProtocolSelection, cboInterfaces or
            // cboPorts.
            this.InitializeComponent();
        }
    }
}
