using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using CommLayerInterface;
using Languages.Resources;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Commands;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.Services;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.Views;
using PrivilegesWrapper;
using Process = System.Diagnostics.Process;

namespace MultiOneWorkflowGUI.ViewModels
{
    using Resources = MultiOneWorkflowGUI.Properties.Resources;

    class MainViewModel : ViewModel
    {
        private readonly IFileSystemService _fileSystemService;
        private readonly MainPageViewFactory _viewsFactory;
        private readonly IPrivilegesAdapter _privileges;
        private Step _currentStep;
        private UserControl _currentPage;
        private CommType _currentCommType;

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Constructor for MainViewModel.
        /// </summary>
        /// <param name="storage">The current storage.</param>
        /// <param name="fileSystemService">The file system service.</param>
        /// <param name="viewsFactory">The control center factory.</param>
        /// <param name="privileges">The privileges class.</param>
        internal MainViewModel(WorkflowStorage storage, IFileSystemService fileSystemService, MainPageViewFactory viewsFactory, IPrivilegesAdapter privileges)
            : base(storage)
        {
            _fileSystemService = fileSystemService;
            _viewsFactory = viewsFactory;
            _privileges = privileges;
            // These subscriptions are removed in UnhookEvents, which Shutdown and
            // InvokeRestartRequired call.
            Storage.StorageChangedEvent += StorageChangedEventHandler;
            Storage.CommunicationManagerChangedEvent += OnCommunicationManagerChangedEvent;
        }

        /// <summary>
        /// Triggered when the view wants to request a restart from the user.
        /// </summary>
        public event EventHandler RestartRequired;

        /// <summary>
        /// Triggered when there was a file handling exception to forward to the user.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> FileExceptionHappened;

        /// <summary>
        /// Holds the desired window state.
        /// </summary>
        public WindowState DesiredWindowState
        {
            get
            {
                return WorkflowSettingsManager.Settings.StartMaximized ? WindowState.Maximized : WindowState.Normal;
            }
        }

        /// <summary>
        /// Holds the current page, e.g. Control center, Prepare system, Open file. Implements INotifyPropertyChanged.
        /// </summary>
        public UserControl CurrentPage
        {
            get
            {
                return _currentPage;
            }
            private set
            {
                // A null page is ignored, so the previous page stays shown and no change is
                // raised.
                if (value != null)
                {
                    _currentPage = value;
                    InvokePropertyChanged("CurrentPage");
                }
            }
        }

        /// <summary>
        /// Holds the enabled/disabled state of the Open file menu.
        /// </summary>
        public bool OpenFileMenuEnabled
        {
            get
            {
                return Step.OpenFile == Storage.CurrentStep ||
                    Step.Finished == Storage.CurrentStep;
            }
        }

        /// <summary>
        /// Holds the enabled/disabled state of the Connection settings menu.
        /// </summary>
        public bool ConnectionSettingsMenuEnabled
        {
            get
            {
                // Workflow is included here but not in the Preferences list below; About is
                // disabled for PrepareSystem, Workflow and Work.
                List<Step> steps = new List<Step> { Step.OpenFile, Step.PrepareSystem, Step.ControlCenter, Step.Work, Step.Workflow };
                return steps.Contains(Storage.CurrentStep);
            }
        }

        /// <summary>
        /// Holds the enabled/disabled state of the Preferences menu.
        /// </summary>
        public bool PreferencesMenuEnabled
        {
            get
            {
                List<Step> steps = new List<Step> { Step.OpenFile, Step.PrepareSystem, Step.ControlCenter, Step.Work };
                return steps.Contains(Storage.CurrentStep);
            }
        }

        /// <summary>
        /// Holds the tool tip for the connection status.
        /// </summary>
        public string ConnectionStatusToolTip { get; private set; }

        /// <summary>
        /// Holds the name of the currently selected protocol.
        /// </summary>
        public string SelectedProtocol { get; private set; }

        /// <summary>
        /// Holds the current connection icon.
        /// </summary>
        public BitmapSource ConnectionIcon { get; private set; }

        /// <summary>
        /// Holds the enabled/disable status of the About menu.
        /// </summary>
        public bool AboutMenuEnabled
        {
            get
            {
                return Storage.CurrentStep != Step.PrepareSystem
                    && Storage.CurrentStep != Step.Workflow
                    && Storage.CurrentStep != Step.Work;
            }
        }

        /// <summary>
        /// Holds the state if user software is in use or not.
        /// </summary>
        public bool UserSoftwareKeyEnabled
        {
            get
            {
                return Utility.AssemblyInfo.GetUserSoftwareKey();
            }
        }

        /// <summary>
        /// ICommand for showing the user manual.
        /// </summary>
        public ICommand ShowUserManualCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    ShowUserManual();
                });
            }
        }

        /// <summary>
        /// ICommand for showing the getting started guide.
        /// </summary>
        public ICommand ShowGettingStartedCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    ShowGettingStarted();
                });
            }
        }

        /// <summary>
        /// ICommand for forcing a transition to the OpenFileView.
        /// </summary>
        public ICommand ShowOpenFileCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    ShowOpenFileWindow();
                });
            }
        }

        /// <summary>
        /// ICommand for showing the About dialog.
        /// </summary>
        public ICommand ShowAboutCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    ShowAbout();
                });
            }
        }

        /// <summary>
        /// ICommand for showing 3rd party informations.
        /// </summary>
        public ICommand ShowThirdPartyComponentsCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    ShowThirdPartyComponents();
                });
            }
        }

        /// <summary>
        /// ICommand for showing the activation dialog.
        /// </summary>
        public ICommand ShowActivationCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    ShowActivation();
                });
            }
        }

        /// <summary>
        /// ICommand for closing the application.
        /// </summary>
        public ICommand ExitCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    Shutdown();
                });
            }
        }

        /// <summary>
        /// ICommand for showing the connection settings.
        /// </summary>
        public ICommand ShowConnectionSettingsCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    ShowConnectionSettings();
                });
            }
        }

        /// <summary>
        /// ICommand for showing the preferences.
        /// </summary>
        public ICommand ShowPreferencesCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    ShowPreferences();
                });
            }
        }

        /// <summary>
        /// Handles the shutdown of the application.
        /// </summary>
        internal void Shutdown()
        {
            // Events are unhooked after Shutdown is requested; Shutdown does not end this method
            // at once, so UnhookEvents still runs.
            Application.Current.Shutdown();
            UnhookEvents();
        }

        /// <summary>
        /// Unhook storage events
        /// </summary>
        private void UnhookEvents()
        {
            if (Storage.CommunicationManager != null)
            {
                Storage.CommunicationManager.CommunicationTypeChanged -= CommunicationManagerOnCommunicationTypeChanged;

                // CommType.None never has a handler subscribed, so there is nothing to remove.
                if (_currentCommType != CommType.None)
                {
                    Storage.CommunicationManager.GetCommunicationHandler(_currentCommType).ConnectionStatusChanged -= OnConnectionStatusChanged;
                }
            }
            Storage.StorageChangedEvent -= StorageChangedEventHandler;
            Storage.CommunicationManagerChangedEvent -= OnCommunicationManagerChangedEvent;
        }

        /// <summary>
        /// Shows the document in the default viewer.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        private void ShowDocument(string path)
        {
            try
            {
                Utility.Process.StartProcess(path);
            }
            catch (FileNotFoundException)
            {
                InvokeFileExceptionHappened(new MessageBoxEventArgs(
                    WorkflowStrings.MainViewModel_DocumentMissing,
                    WorkflowStrings.MainViewModel_DocumentNotFound));
            }
            catch (Win32Exception)
            {
                InvokeFileExceptionHappened(new MessageBoxEventArgs(
                    WorkflowStrings.MainViewModel_UnableToOpenDocument,
                    WorkflowStrings.MainViewModel_UnableToOpenDocumentNoPDFReader));
            }
        }

        /// <summary>
        /// Shows the user manual in the default viewer.
        /// </summary>
        private void ShowUserManual()
        {
            // Manual files are looked up next to the executing assembly, not the working
            // directory.
            string path = Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString();
            path = Path.Combine(path, Resources.manualFile);
            ShowDocument(path);
        }

        /// <summary>
        /// Shows the getting started guide in the default viewer.
        /// </summary>
        private void ShowGettingStarted()
        {
            string path = Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString();
            path = Path.Combine(path, Resources.gettingStartedFile);
            ShowDocument(path);
        }

        /// <summary>
        /// Shows the Connection Settings.
        /// </summary>
        private void ShowConnectionSettings()
        {
            ConnectionSettingsViewModel dataContext = new ConnectionSettingsViewModel(Storage);
            ConnectionSettingsView connectionSettingsWindow = new ConnectionSettingsView();
            dataContext.SaveExceptionHappened += connectionSettingsWindow.ShowMessageBox;
            // Subscribes through the type, not the instance, so the close handler is attached to a
            // static event and is removed again once the dialog is closed.
            EventHandler closeHandler = (s, e) =>
            {
                connectionSettingsWindow.Close();
            };
            ConnectionSettingsViewModel.RequestClose += closeHandler;
            connectionSettingsWindow.Owner = System.Windows.Application.Current.MainWindow;
            connectionSettingsWindow.DataContext = dataContext;
            connectionSettingsWindow.ShowDialog();
            ConnectionSettingsViewModel.RequestClose -= closeHandler;
        }

        /// <summary>
        /// Subscribes on changes done in the CommunicationManager instance.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="eventArgs">Accompanying event arguments.</param>
        private void OnCommunicationManagerChangedEvent(object sender, EventArgs eventArgs)
        {
            if (Storage.CommunicationManager != null)
            {
                // Only the type-changed event is hooked here; the connection-status handler is
                // attached once a type change arrives.
                Storage.CommunicationManager.CommunicationTypeChanged += CommunicationManagerOnCommunicationTypeChanged;
                CreatorDispatcher.Invoke(UpdateConnectionStatus);
            }
        }

        private void CommunicationManagerOnCommunicationTypeChanged(object sender, EventArgs eventArgs)
        {
            // Detach from the previous handler before switching, otherwise status events from the
            // old communication type would still update the display.
            if (_currentCommType != CommType.None)
            {
                Storage.CommunicationManager.GetCommunicationHandler(_currentCommType).ConnectionStatusChanged -= OnConnectionStatusChanged;
            }
            _currentCommType = Storage.CommunicationManager.CurrentCommType;
            Storage.CommunicationManager.GetCommunicationHandler(_currentCommType).ConnectionStatusChanged += OnConnectionStatusChanged;
            CreatorDispatcher.Invoke(UpdateConnectionStatus);
        }

        private void OnConnectionStatusChanged(object sender, ConnectionEventArgs connectionEventArgs)
        {
            CreatorDispatcher.Invoke(UpdateConnectionStatus);
        }

        /// <summary>
        /// Shows the about window.
        /// </summary>
        private void ShowAbout()
        {
            ICommHandler commHandler = Storage.CommunicationManager.GetCommunicationHandler(Storage.CommunicationManager.CurrentCommType);
            // The details in the About view are turned off when the handler reports no application
            // unique id (null or empty).
            bool disableDetails = string.IsNullOrEmpty(commHandler.GetApplicationUniqueId());
            AboutView about = new AboutView(disableDetails);
            var dataContext = new AboutViewModel(new ApplicationInformation(), commHandler);
            about.DataContext = dataContext;
            about.Owner = System.Windows.Application.Current.MainWindow;
            about.ShowDialog();
        }

        /// <summary>
        /// Shows the preferences
        /// </summary>
        private void ShowPreferences()
        {
            PreferencesView preferences = new PreferencesView();
            PreferencesViewModel viewModel = new PreferencesViewModel(Storage);
            viewModel.SaveExceptionHappened += preferences.ShowMessageBox;
            viewModel.RequestRestart += preferences.ShowMessageBox;
            viewModel.RequestClose += (sender, args) =>
            {
                preferences.Close();
            };
            preferences.DataContext = viewModel;
            preferences.Owner = Application.Current.MainWindow;
            preferences.ShowDialog();

            // Read after ShowDialog returns, so it reflects whether OK was confirmed with restart.
            if (viewModel.RestartRequired)
            {
                InvokeRestartRequired();
            }
        }

        /// <summary>
        /// Shows the third party information
        /// </summary>
        private void ShowThirdPartyComponents()
        {
            ThirdPartyComponentsView view = new ThirdPartyComponentsView();
            view.Owner = Application.Current.MainWindow;
            view.ShowDialog();
        }

        /// <summary>
        /// Shows the activation dialog.
        /// </summary>
        private void ShowActivation()
        {
            ActivationView activationWindow = new ActivationView();
            var dataContext = new ActivationViewModel(_privileges, false);
            dataContext.ErrorInPrivilegesInitHappened += activationWindow.ShowMessageBox;
            dataContext.RequireDeactivateWindow += activationWindow.ShowMessageBox;
            dataContext.ErrorInDeactivationHappened += activationWindow.ShowMessageBox;
            activationWindow.DataContext = dataContext;
            activationWindow.Owner = Application.Current.MainWindow;
            activationWindow.ShowDialog();

            // If not activated after the dialog, the application is shut down.
            if (_privileges.IsActivated == false)
            {
                Shutdown();
            }
            else if (_privileges.IsActivated && _privileges.IsDeactivatedByUser)
            {
                InvokeRestartRequired();
            }
        }

        /// <summary>
        /// Updates the connectionstatus.
        /// </summary>
        private void UpdateConnectionStatus()
        {
            // Nothing is updated without a manager or with CommType.None, so the previous icon and
            // tooltip stay.
            if (Storage.CommunicationManager == null ||
                Storage.CommunicationType == CommType.None)
            {
                return;
            }

            var connectionStatus = Storage.CommunicationManager.GetCommunicationHandler(Storage.CommunicationType).GetConnectionStatus();
            string serialPort = connectionStatus.ConnectedPort;
            string interfaceType = connectionStatus.ConnectedInterface;
            string protocol = GuiUtility.GetDisplayableProtocolString(Storage.CommunicationType);

            BitmapSource imageSource;
            IntPtr hBitmap;
            string connectionStatusToolTip;

            switch (connectionStatus.InterfaceConnectionStatus)
            {
                case InterfaceConnectionStatus.Connected:
                // HasDaliBusPower is shown as connected just like Connected; every other status
                // shows the error icon.
                case InterfaceConnectionStatus.HasDaliBusPower:
                    hBitmap = Resources.connectionOk.GetHbitmap();
                    imageSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    connectionStatusToolTip = WorkflowStrings.MainViewModel_Connected;
                    break;

                default:
                    hBitmap = Resources.connectionError.GetHbitmap();
                    imageSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    connectionStatusToolTip = WorkflowStrings.MainViewModel_NotConnected;
                    break;
            }

            // The bitmap source holds its own copy, so the GDI bitmap is released here.
            DeleteObject(hBitmap);

            // Example: interface "USB" on port "COM3" gives "<connected text>: USB (COM3)"; an
            // empty interface or port drops its part.
            connectionStatusToolTip += (!string.IsNullOrEmpty(interfaceType) ? ": " + interfaceType : string.Empty) +
                (!string.IsNullOrEmpty(serialPort) ? " (" + serialPort + ")" : string.Empty);

            SelectedProtocol = protocol;
            ConnectionIcon = imageSource;
            ConnectionStatusToolTip = connectionStatusToolTip;

            // The three properties have private setters without notification, so the change is
            // raised here by hand.
            InvokePropertyChanged("SelectedProtocol");
            InvokePropertyChanged("ConnectionIcon");
            InvokePropertyChanged("ConnectionStatusToolTip");
        }

        /// <summary>
        /// Shows the open file window, based on the current workflow step.
        /// </summary>
        private void ShowOpenFileWindow()
        {
            new ShowOpenFileWindowCommand().Execute(Storage, _fileSystemService);
        }

        /// <summary>
        /// Event handler for the StorageChanged event.
        /// Used to make transitions between views.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void StorageChangedEventHandler(object sender, EventArgs e)
        {
            // Repeated storage changes within the same step do nothing, so the page is not
            // rebuilt.
            if (Storage.CurrentStep == _currentStep)
            {
                return;
            }

            _currentStep = Storage.CurrentStep;

            switch (_currentStep)
            {
                case Step.OpenFile:
                    CreatorDispatcher.Invoke(() =>
                    {
                        CurrentPage = _viewsFactory.GetStartupPage(_fileSystemService);
                    });
                    break;
                case Step.Programming:
                case Step.PrepareSystem:
                case Step.Batch:
                    // For these steps the page changes only on first entry or after a cancelled
                    // batch; otherwise the current page stays.
                    if (Storage.FirstTimeOrBatchCanceled)
                    {
                        CreatorDispatcher.Invoke(() =>
                        {
                            CurrentPage = _viewsFactory.GetPrepareSystemView();
                        });
                    }
                    break;
                case Step.Identify:
                case Step.ControlCenter:
                    CreatorDispatcher.Invoke(() =>
                    {
                        CurrentPage = _viewsFactory.GetPrepareSystemView();
                    });
                    break;
                default:
                    CreatorDispatcher.Invoke(() =>
                    {
                        CurrentPage = _viewsFactory.GetWizardPage();
                    });
                    break;
            }

            // The menu enabled states depend on the current step, so they are refreshed after
            // every step change.
            InvokePropertyChanged("OpenFileMenuEnabled");
            InvokePropertyChanged("ConnectionSettingsMenuEnabled");
            InvokePropertyChanged("PreferencesMenuEnabled");
            InvokePropertyChanged("AboutMenuEnabled");
        }

        /// <summary>
        /// Signals that a restart is required and unhooks the events.
        /// </summary>
        private void InvokeRestartRequired()
        {
            // Listeners are told before the events are unhooked.
            RestartRequired?.Invoke(this, new EventArgs());
            UnhookEvents();
        }

        /// <summary>
        /// Invoked when there was a file handling exception.
        /// </summary>
        /// <param name="e">The event arguments to send to the part which handles this event.</param>
        private void InvokeFileExceptionHappened(MessageBoxEventArgs e)
        {
            FileExceptionHappened?.Invoke(this, e);
        }
    }
}
