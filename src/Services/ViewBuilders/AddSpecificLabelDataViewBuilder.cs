/*
 * Builds the view for entering specific label data: a new view is created around a view model, its
 * right button is given text and a command, and the same instance is then handed back to the
 * caller.
 */
using System.Windows.Input;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

namespace MultiOneWorkflowGUI.Services.ViewBuilders
{
    internal class AddSpecificLabelDataViewBuilder
    {
        /// <summary>
        /// Holds only the most recent view; each CreateTemplateView call replaces it, so
        /// AddRightButton and GetFinishedTemplateView act on whatever was created last.
        /// </summary>
        private SpecificLabelDataView _addSpecificLabelDataView;

        public void CreateTemplateView(ViewModel viewModel)
        {
            _addSpecificLabelDataView = new SpecificLabelDataView { DataContext = viewModel };
        }

        /// <summary>
        /// Requires CreateTemplateView to have been called first, or the view is null and this
        /// throws.
        /// </summary>
        public void AddRightButton(string text, ICommand command)
        {
            _addSpecificLabelDataView.btnRight.Content = text;
            _addSpecificLabelDataView.btnRight.Command = command;
            _addSpecificLabelDataView.btnRight.Visibility = System.Windows.Visibility.Visible;
        }

        public SpecificLabelDataView GetFinishedTemplateView()
        {
            return _addSpecificLabelDataView;
        }
    }
}
