namespace MultiOneWorkflowGUI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Defines the page of one workflow step: status text, optional input field, icon and buttons.
    /// </summary>
    public partial class TemplateView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateView"/> class.
        /// </summary>
        public TemplateView()
        {
            this.InitializeComponent();
        }
    }
}
