namespace MultiOneWorkflowGUI.Views
{
    using MultiOneWorkflowGUI.ViewModels;

    /// <summary>
    /// Defines the main window: menus, the current workflow page and the connection status.
    /// </summary>
    public partial class MainView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainView"/> class.
        /// </summary>
        public MainView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the view model of the main window.
        /// </summary>
        internal MainViewModel MainViewModel { get; set; }
    }
}
