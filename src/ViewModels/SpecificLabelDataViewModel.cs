namespace MultiOneWorkflowGUI.ViewModels
{
    using System.Windows.Input;

    using Activities;

    using MultiOneWorkflowCore;

    using MultiOneWorkflowGUI.Commands;

    using Utility;

    /// <summary>
    /// View model of the page where the specific label data of a batch is entered.
    /// </summary>
    public class SpecificLabelDataViewModel : ViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificLabelDataViewModel"/> class.
        /// </summary>
        /// <param name="storage">The workflow storage.</param>
        public SpecificLabelDataViewModel(WorkflowStorage storage)
            : base(storage)
        {
        }

        /// <summary>
        /// Gets or sets the first specific label data value.
        /// </summary>
        public string Value1 { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the second specific label data value.
        /// </summary>
        public string Value2 { get; set; } = string.Empty;

        /// <summary>
        /// Gets the command that stores both values and continues the workflow.
        /// </summary>
        public ICommand OkCommand => new RelayCommand(parameter => this.StoreValues());

        /// <summary>
        /// Stores both values and answers the workflow with Continue, off the UI thread.
        /// </summary>
        private void StoreValues()
        {
            this.Storage.SpecificLabelDataValue1 = this.Value1;
            this.Storage.SpecificLabelDataValue2 = this.Value2;
            Threading.ThreadedExecution(() => this.Storage.UserAction = UserAction.Continue, "ContinueThread");
        }
    }
}
