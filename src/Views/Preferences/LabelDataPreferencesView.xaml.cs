namespace MultiOneWorkflowGUI.Views.Preferences
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for the LabelDataPreferencesView.
    /// </summary>
    public partial class LabelDataPreferencesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LabelDataPreferencesView" /> class.
        /// </summary>
        public LabelDataPreferencesView()
        {
            // InitializeComponent loads the markup and creates the named controls; nothing on this
            // view can be used before it has run.
            this.InitializeComponent();
        }
    }
}
