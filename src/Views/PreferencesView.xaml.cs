namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    /// Defines the preferences window with one tab per preference group.
    /// </summary>
    public partial class PreferencesView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencesView"/> class.
        /// </summary>
        public PreferencesView()
        {
            this.InitializeComponent();
        }
    }
}
