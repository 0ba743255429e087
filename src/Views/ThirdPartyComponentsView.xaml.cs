namespace MultiOneWorkflowGUI.Views
{
    using System.Windows;

    /// <summary>
    /// Defines the window that lists the third-party components and their licences.
    /// </summary>
    public partial class ThirdPartyComponentsView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThirdPartyComponentsView"/> class.
        /// </summary>
        public ThirdPartyComponentsView()
        {
            this.InitializeComponent();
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
