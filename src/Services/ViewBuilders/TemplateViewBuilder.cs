/*
 * Assembles the shared wizard-page template view step by step. A caller first creates a fresh view
 * bound to a view model, then calls any of the Add methods to reveal and fill optional parts
 * (input field, left/right buttons, icon, error colouring), and finally takes the finished view.
 * Every Add method writes into the single view made by the last CreateTemplateView call, so that
 * call must come first and the steps for one page must not interleave with another's.
 */
using System.Windows.Input;
using System.Windows.Media;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

namespace MultiOneWorkflowGUI.Services.ViewBuilders
{
    internal class TemplateViewBuilder
    {
        /// <summary>
        /// Replaced on each CreateTemplateView call; a view already returned keeps its settings
        /// because the builder no longer touches it.
        /// </summary>
        private TemplateView _templateView;

        public void CreateTemplateView(ViewModel viewModel)
        {
            _templateView = new TemplateView { DataContext = viewModel };
        }

        public void AddInputField(InputField inputField)
        {
            // Reveals both the label and the text box, with the box pre-filled from the field's
            // default value and fixed at 125 wide on the right.
            _templateView.LblInputField.Visibility = System.Windows.Visibility.Visible;
            _templateView.LblInputField.Content = inputField.Label;
            _templateView.TbInputField.Visibility = System.Windows.Visibility.Visible;
            _templateView.TbInputField.Text = inputField.DefaultValue;
            _templateView.TbInputField.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            _templateView.TbInputField.Width = 125;
        }

        public void AddLeftButton(string text, ICommand command)
        {
            _templateView.BtnLeft.Content = text;
            _templateView.BtnLeft.Command = command;
            _templateView.BtnLeft.Visibility = System.Windows.Visibility.Visible;
        }

        public void AddRightButton(string text, ICommand command)
        {
            _templateView.BtnRight.Content = text;
            _templateView.BtnRight.Command = command;
            _templateView.BtnRight.Visibility = System.Windows.Visibility.Visible;
        }

        public void AddIcon()
        {
            _templateView.ImgIcon.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Only the status text colour changes; the icon and buttons are left as they were.
        /// </summary>
        public void AddErrorStatus()
        {
            _templateView.TbStatus.Foreground = GetErrorBrush();
        }

        public TemplateView GetFinishedTemplateView()
        {
            return _templateView;
        }

        private Brush GetErrorBrush()
        {
            // FindResource searches the application's resources by key and throws if the key is
            // not found, so the brush resource must be defined at application level.
            return (Brush)System.Windows.Application.Current.FindResource("ZentevikColorCxpBrush");
        }
    }
}
