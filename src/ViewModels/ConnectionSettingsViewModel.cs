namespace MultiOneWorkflowGUI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    using CommLayerInterface;

    using Languages.Resources;

    using MultiOneWorkflowCore;

    using MultiOneWorkflowGUI.Commands;
    using MultiOneWorkflowGUI.Models;
    using MultiOneWorkflowGUI.Resources;

    /// <summary>
    /// View model of the connection settings dialog: the protocol, interface and port the program talks through.
    /// </summary>
    public class ConnectionSettingsViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// The chosen protocol.
        /// </summary>
        private CommType _selectedProtocol;

        /// <summary>
        /// The interface of the chosen protocol.
        /// </summary>
        private string _interfaceName = string.Empty;

        /// <summary>
        /// The chosen port.
        /// </summary>
        private string _selectedPort;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionSettingsViewModel"/> class. The protocols are
        /// those the communication manager finds connected; the current protocol and port of the storage are preselected.
        /// </summary>
        /// <param name="storage">The workflow storage.</param>
        public ConnectionSettingsViewModel(WorkflowStorage storage)
            : base(storage)
        {
            foreach (CommType protocol in storage.CommunicationManager.GetConnectedInterfaces())
            {
                this.Protocols.Add(new KeyValuePair<string, CommType>(GuiUtility.GetDisplayableProtocolString(protocol), protocol));
            }

            this._selectedPort = storage.SelectedPort;
            this.SelectedProtocol = this.Protocols.Any(protocol => protocol.Value == storage.CommunicationType)
                ? storage.CommunicationType
                : this.Protocols.Select(protocol => protocol.Value).FirstOrDefault();
        }

        /// <summary>
        /// Raised when the chosen settings could not be saved.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> SaveExceptionHappened;

        /// <summary>
        /// Raised when the dialog is to be closed.
        /// </summary>
        public static event EventHandler RequestClose;

        /// <summary>
        /// Gets the available protocols; the key is the displayed text.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, CommType>> Protocols { get; } = new ObservableCollection<KeyValuePair<string, CommType>>();

        /// <summary>
        /// Gets or sets the chosen protocol. Choosing one shows its interface and ports.
        /// </summary>
        public CommType SelectedProtocol
        {
            get
            {
                return this._selectedProtocol;
            }

            set
            {
                this._selectedProtocol = value;
                this.ShowInterfaceAndPorts();
                this.InvokePropertyChanged(nameof(this.SelectedProtocol));
            }
        }

        /// <summary>
        /// Gets the interface of the chosen protocol.
        /// </summary>
        public string InterfaceName
        {
            get
            {
                return this._interfaceName;
            }

            private set
            {
                this._interfaceName = value;
                this.InvokePropertyChanged(nameof(this.InterfaceName));
            }
        }

        /// <summary>
        /// Gets the ports of the chosen protocol.
        /// </summary>
        public ObservableCollection<string> Ports { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Gets or sets the chosen port.
        /// </summary>
        public string SelectedPort
        {
            get
            {
                return this._selectedPort;
            }

            set
            {
                this._selectedPort = value;
                this.InvokePropertyChanged(nameof(this.SelectedPort));
            }
        }

        /// <summary>
        /// Gets the command that applies and saves the chosen settings and closes the dialog.
        /// </summary>
        public ICommand OkCommand => new RelayCommand(parameter => this.Ok());

        /// <summary>
        /// Gets the command that closes the dialog without changes.
        /// </summary>
        public ICommand CancelCommand => new RelayCommand(parameter => RequestClose?.Invoke(this, EventArgs.Empty));

        /// <summary>
        /// Fills the interface and ports of the chosen protocol, keeping the chosen port when the protocol has it.
        /// </summary>
        private void ShowInterfaceAndPorts()
        {
            string previousPort = this._selectedPort;
            this.Ports.Clear();
            ICommHandler handler = this._selectedProtocol == CommType.None ? null : this.Storage.CommunicationManager.GetCommunicationHandler(this._selectedProtocol);
            if (handler == null)
            {
                this.InterfaceName = string.Empty;
                this.SelectedPort = null;
                return;
            }

            this.InterfaceName = this._selectedProtocol == CommType.Dali
                ? NonLocalizableStrings.ConnectionSettingsViewModel_DaliInterfaceString
                : handler.GetConnectionStatus().ConnectedInterface;
            foreach (string port in handler.GetConnectedPorts())
            {
                this.Ports.Add(port);
            }

            this.SelectedPort = this.Ports.Contains(previousPort) ? previousPort : this.Ports.FirstOrDefault();
        }

        /// <summary>
        /// Stores the chosen settings in storage and in the saved preferences, switches the connection to them,
        /// saves the preferences and closes the dialog.
        /// </summary>
        private void Ok()
        {
            this.Storage.CommunicationType = this.SelectedProtocol;
            this.Storage.SelectedInterface = this.InterfaceName;
            this.Storage.SelectedPort = this.SelectedPort;

            WorkflowSettingsManager.Settings.SelectedProtocol = this.SelectedProtocol;
            WorkflowSettingsManager.Settings.SelectedInterface = this.InterfaceName;
            WorkflowSettingsManager.Settings.SelectedPort = this.SelectedPort;

            this.Storage.CommunicationManager.SwitchConnection(this.SelectedProtocol, this.InterfaceName, this.SelectedPort);

            try
            {
                WorkflowSettingsManager.Save();
            }
            catch (Exception)
            {
                this.SaveExceptionHappened?.Invoke(this, new MessageBoxEventArgs(WorkflowStrings.PreferencesViewModel_Error, WorkflowStrings.PreferencesViewModel_Error_SavingPreferences));
            }

            RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
