namespace MultiOneWorkflowGUI.Views
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Defines the window where debug information about activation can be seen.
    /// </summary>
    public partial class ActivationDebugView 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationDebugView"/> class.
        /// </summary>
        public ActivationDebugView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// "Close" button's click eventhandler.
        /// </summary>
        /// <param name="sender">"Cancel" button.</param>
        /// <param name="e">Event args from Click event.</param>
        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            // Both buttons share this handler and only close the window. The checkbox value is not
            // read here.
            this.Close();
        }
    }
}
