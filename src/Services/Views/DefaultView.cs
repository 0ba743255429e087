/*
 * Fallback wizard page. It shows a new TemplateView with no view model and reports only
 * FileLocationVisible as true.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class DefaultView : WizardPageBaseView
    {
        #region Constructors

        public DefaultView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        /// <summary>
        /// A new TemplateView is created on every read. No DataContext is set here, so it binds to
        /// whatever DataContext WPF lets it inherit from its parent.
        /// </summary>
        internal override UserControl UserControl => new MultiOneWorkflowGUI.Views.TemplateView();

        internal override bool CancelBatchVisible => false;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;
        #endregion
    }
}
