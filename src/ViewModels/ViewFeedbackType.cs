namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// The kind of feedback a wizard step page gives.
    /// </summary>
    public enum ViewFeedbackType
    {
        /// <summary>
        /// Information or progress.
        /// </summary>
        Neutral,

        /// <summary>
        /// A step that succeeded.
        /// </summary>
        Positive,

        /// <summary>
        /// An error.
        /// </summary>
        Negative
    }
}
