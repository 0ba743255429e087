namespace MultiOneWorkflowGUI.Views
{
    using System.Windows;

    using MultiOneWorkflowGUI.ViewModels;

    using ZentevikWidgets;

    /// <summary>
    /// Base view, that has some common functionality for all the views.
    /// </summary>
    public class BaseView : Window
    {
        /// <summary>
        /// Show message box with parameters given to event.
        /// </summary>
        public void ShowMessageBox(object sender, MessageBoxEventArgs e)
        {
            // Wrapping this window makes it the message box owner. The result callback is optional
            // and skipped when null.
            var result = ZentevikMessageBox.Show(new WindowWrapper(this), e.Message, e.Title, e.Buttons);
            e.HandleResultDelegate?.Invoke(result);
        }
    }
}
