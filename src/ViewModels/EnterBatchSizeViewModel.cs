namespace MultiOneWorkflowGUI.ViewModels
{
    using System.Globalization;
    using System.Windows.Input;

    using Activities;

    using Languages.Resources;

    using MultiOneWorkflowCore;

    using MultiOneWorkflowGUI.Commands;

    /// <summary>
    /// View model of the page that asks for the batch size.
    /// </summary>
    public class EnterBatchSizeViewModel : GenericViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EnterBatchSizeViewModel"/> class.
        /// </summary>
        /// <param name="storage">The workflow storage.</param>
        /// <param name="feedbackType">The feedback type of the page.</param>
        /// <param name="message">The message shown on the page.</param>
        public EnterBatchSizeViewModel(WorkflowStorage storage, ViewFeedbackType feedbackType, string message)
            : base(storage, feedbackType, message)
        {
        }

        /// <summary>
        /// Gets the command that takes the typed batch size (the command parameter). A whole number of at least 1
        /// starts the batch; any other text shows an error and the page stays.
        /// </summary>
        public override ICommand OkCommand => new RelayCommand(parameter => this.SetBatchSize(parameter as string));

        /// <summary>
        /// Stores a valid batch size and continues, or shows an error.
        /// </summary>
        /// <param name="text">The typed text.</param>
        private void SetBatchSize(string text)
        {
            int batchSize;
            if (!int.TryParse(text?.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out batchSize) || batchSize < 1)
            {
                this.FeedbackType = ViewFeedbackType.Negative;
                this.Message = WorkflowStrings.EnterBatchSizeViewModel_InvalidBatchSize;
                return;
            }

            this.FeedbackType = ViewFeedbackType.Neutral;
            this.Message = string.Empty;
            this.Storage.BatchSize = batchSize;
            this.Storage.BatchProgress = 0;
            this.Answer(UserAction.Continue);
        }
    }
}
