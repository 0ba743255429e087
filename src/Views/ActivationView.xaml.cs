namespace MultiOneWorkflowGUI.Views
{
    using System.Windows;

    /// <summary>
    /// Defines the window for activation.
    /// </summary>
    public partial class ActivationView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationView"/> class.
        /// </summary>
        public ActivationView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// "Cancel" button's click eventhandler.
        /// </summary>
        /// <param name="sender">"Cancel" button.</param>
        /// <param name="e">Event args from Click event.</param>
        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            // Closing this window ends the ShowDialog call in App, after which activation is
            // checked again.
            this.Close();
        }
    }
}
