namespace MultiOneWorkflowGUI.Views
{
    using System.Windows;

    /// <summary>
    /// Defines the window for about user guide.
    /// </summary>
    public partial class AboutView 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AboutView"/> class.
        /// </summary>
        /// <param name="hideHardwareInformation">True if the information shoul be hidden, false otherwise.</param>
        public AboutView(bool hideHardwareInformation)
        {
            this.InitializeComponent();
            if (hideHardwareInformation)
            {
                // The indexes refer to the four RowDefinitions in the XAML. A height of zero
                // collapses rows 2 and 3, so reordering those rows changes what gets hidden.
                this.applicationInformationGrid.RowDefinitions[2].Height = new GridLength(0);
                this.applicationInformationGrid.RowDefinitions[3].Height = new GridLength(0);
            }
        }

        /// <summary>
        /// "Close" button's click eventhandler.
        /// </summary>
        /// <param name="sender">"Close" button.</param>
        /// <param name="e">Event args from Click event.</param>
        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
