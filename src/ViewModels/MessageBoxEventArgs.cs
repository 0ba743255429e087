using System;
using System.Windows.Forms;

namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// Provides data needed to handle the displayed MessageBox interaction.
    /// </summary>
    public class MessageBoxEventArgs : EventArgs
    {
        /// <summary>
        /// The Message result handling delegate.
        /// </summary>
        /// <param name="result">The result of the dialog interaction.</param>
        public delegate void HandleResult(DialogResult result);

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxEventArgs"/> class.
        /// </summary>
        /// <param name="title">The title of the displayed message box dialog.</param>
        /// <param name="msg">The content text of the displayed message box dialog.</param>
        /// <param name="method">An instance of the <see cref="HandleResult"/> delegate.</param>
        /// <param name="button">The buttons of the displayed message box dialog.</param>
        public MessageBoxEventArgs(string title, string msg, HandleResult method = null, MessageBoxButtons button = MessageBoxButtons.OK)
        {
            Title = title;
            Message = msg;
            // The delegate is kept as given. A null means the result is simply discarded.
            HandleResultDelegate = method;
            Buttons = button;
        }

        /// <summary>
        /// Gets the title of the displayed message box.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the content text of the displayed message box.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Gets an instance of the <see cref="HandleResult"/> delegate.
        /// </summary>
        public HandleResult HandleResultDelegate { get; }

        /// <summary>
        /// Gets the buttons of the interactive message box.
        /// </summary>
        public MessageBoxButtons Buttons { get; }
    }
}
