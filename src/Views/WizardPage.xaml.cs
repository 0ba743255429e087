namespace MultiOneWorkflowGUI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Defines the page of a running workflow: file and device details, the current step and the batch buttons.
    /// </summary>
    public partial class WizardPage : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPage"/> class.
        /// </summary>
        public WizardPage()
        {
            this.InitializeComponent();
        }
    }
}
