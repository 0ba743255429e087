/*
 * Builds the three top-level pages: startup, system preparation and wizard. Each call returns a
 * new view whose DataContext is a new view model. The storage, wizard page factory and scanning
 * service from the constructor are shared by every page it creates, while the file-system service
 * is supplied on each call to GetStartupPage.
 */
using System.Windows.Controls;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class MainPageViewFactory
    {
        #region Fields

        private readonly WorkflowStorage _storage;
        /// <summary>
        /// Handed to each WizardPageViewModel that GetWizardPage creates.
        /// </summary>
        private readonly WizardPageViewFactory _wizardPageViewFactory;
        private readonly IScanningService _scanningService;

        #endregion

        #region Constructors

        internal MainPageViewFactory(WorkflowStorage storage, WizardPageViewFactory wizardPageViewFactory, IScanningService scanningService)
        {
            _storage = storage;
            _wizardPageViewFactory = wizardPageViewFactory;
            _scanningService = scanningService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each call returns a new page and view model. Only the stored storage and scanning
        /// service are shared between them.
        /// </summary>
        internal UserControl GetStartupPage(IFileSystemService ioService)
        {
            StartupPageViewModel viewModel = new StartupPageViewModel(_storage, ioService, _scanningService);
            StartupPage startupPage = new StartupPage
            {
                DataContext = viewModel
            };
            return startupPage;
        }

        internal UserControl GetPrepareSystemView()
        {
            PrepareSystemViewModel viewModel = new PrepareSystemViewModel(_storage);
            PrepareSystemView prepareSystemView = new PrepareSystemView
            { 
                DataContext = viewModel
            };
            return prepareSystemView;
        }

        internal UserControl GetWizardPage()
        {
            // The wizard view model is given the same storage instance as the startup and
            // preparation pages.
            WizardPageViewModel viewModel = new WizardPageViewModel(_storage, _wizardPageViewFactory);
            WizardPage wizardPage = new WizardPage
            {
                DataContext = viewModel
            };
            return wizardPage;
        }


        #endregion
    }
}
