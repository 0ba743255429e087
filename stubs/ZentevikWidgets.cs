// Stand-in for the outside library "ZentevikWidgets": the program's message box and the wrapper
// that lets a WPF window own a Windows Forms dialog. This stand-in shows the plain Windows Forms
// message box.
namespace ZentevikWidgets
{
    using System;
    using System.Windows;
    using System.Windows.Forms;

    /// <summary>
    /// Shows message boxes.
    /// </summary>
    public static class ZentevikMessageBox
    {
        /// <summary>
        /// Shows a message box with a text and an OK button.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The button the user pressed.</returns>
        public static DialogResult Show(string text)
        {
            return System.Windows.Forms.MessageBox.Show(text);
        }

        /// <summary>
        /// Shows a message box with a text, a title and an OK button.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="caption">The title.</param>
        /// <returns>The button the user pressed.</returns>
        public static DialogResult Show(string text, string caption)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption);
        }

        /// <summary>
        /// Shows a message box in front of an owner window.
        /// </summary>
        /// <param name="owner">The owner window.</param>
        /// <param name="text">The text.</param>
        /// <param name="caption">The title.</param>
        /// <param name="buttons">The buttons to show.</param>
        /// <returns>The button the user pressed.</returns>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons);
        }
    }

    /// <summary>
    /// Makes a WPF window usable as the owner of a Windows Forms dialog.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowWrapper"/> class.
        /// </summary>
        /// <param name="window">The WPF window.</param>
        public WindowWrapper(Window window)
        {
            this.Handle = new System.Windows.Interop.WindowInteropHelper(window).Handle;
        }

        /// <summary>
        /// Gets the native handle of the window.
        /// </summary>
        public IntPtr Handle { get; }
    }
}
