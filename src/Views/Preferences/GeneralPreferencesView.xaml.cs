namespace MultiOneWorkflowGUI.Views.Preferences
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for the GeneralPreferencesView.
    /// </summary>
    public partial class GeneralPreferencesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralPreferencesView" /> class.
        /// </summary>
        public GeneralPreferencesView()
        {
            // InitializeComponent loads the markup and creates the named controls, which exist
            // only after this call returns.
            this.InitializeComponent();
        }
    }
}
