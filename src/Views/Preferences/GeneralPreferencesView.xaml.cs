namespace MultiOneWorkflowGUI.Views.Preferences
{
    using System.Windows;
    using System.Windows.Controls;

    using MultiOneWorkflowGUI.ViewModels.Preferences;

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

        /// <summary>
        /// Shows the restart note when the chosen language differs from the running one.
        /// </summary>
        /// <param name="sender">The language combo box.</param>
        /// <param name="e">Event args from the SelectionChanged event.</param>
        private void LanguageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected value has already been written to the view model when this event is raised.
            var viewModel = this.DataContext as GeneralPreferencesViewModel;
            this.lblRestartRequired.Visibility = viewModel != null && viewModel.RestartRequired ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
