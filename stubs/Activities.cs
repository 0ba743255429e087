// Stand-in for the outside library "Activities": the answers an operator gives to a waiting
// workflow step. The workflow engine stand-in waits for one of these on WorkflowStorage.UserAction.
namespace Activities
{
    /// <summary>
    /// The answer of the operator to the step the workflow is waiting in.
    /// </summary>
    public enum UserAction
    {
        /// <summary>
        /// No answer (also the result of a wait that was aborted).
        /// </summary>
        None,

        /// <summary>
        /// Go on with the workflow.
        /// </summary>
        Continue,

        /// <summary>
        /// Cancel the current workflow pass.
        /// </summary>
        Cancel,

        /// <summary>
        /// Repeat the step that failed.
        /// </summary>
        Retry,

        /// <summary>
        /// Go past the step that failed.
        /// </summary>
        Skip,

        /// <summary>
        /// End the current workflow pass.
        /// </summary>
        Exit
    }
}
