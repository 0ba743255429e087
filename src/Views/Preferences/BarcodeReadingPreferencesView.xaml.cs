namespace MultiOneWorkflowGUI.Views.Preferences
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for the BarcodeReadingPreferencesView.
    /// </summary>
    public partial class BarcodeReadingPreferencesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BarcodeReadingPreferencesView" /> class.
        /// </summary>
        public BarcodeReadingPreferencesView()
        {
            this.InitializeComponent();
        }
    }
}
