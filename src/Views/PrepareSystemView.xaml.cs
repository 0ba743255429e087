namespace MultiOneWorkflowGUI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Defines the page shown while the system (protocol, interface and port) is prepared.
    /// </summary>
    public partial class PrepareSystemView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrepareSystemView"/> class.
        /// </summary>
        public PrepareSystemView()
        {
            this.InitializeComponent();
        }
    }
}
