namespace MultiOneWorkflowGUI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Defines the page where the operator enters the specific label data of a batch.
    /// </summary>
    public partial class SpecificLabelDataView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificLabelDataView"/> class.
        /// </summary>
        public SpecificLabelDataView()
        {
            this.InitializeComponent();
        }
    }
}
