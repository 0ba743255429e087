namespace MultiOneWorkflowGUI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Defines the page where the operator opens or scans a feature file.
    /// </summary>
    public partial class StartupPage : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartupPage"/> class.
        /// </summary>
        public StartupPage()
        {
            this.InitializeComponent();
        }
    }
}
