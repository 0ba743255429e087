namespace MultiOneWorkflowGUI.ViewModels
{
    using System;
    using System.Windows.Forms;
    using System.Windows.Input;

    using MultiOneWorkflowGUI.Commands;
    using MultiOneWorkflowGUI.Resources;

    using PrivilegesWrapper;

    /// <summary>
    /// View model of the activation dialog: shows whether the program is activated and lets the user activate it
    /// with a key or deactivate it.
    /// </summary>
    public class ActivationViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// The licensing layer.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// The status text.
        /// </summary>
        private string _activationStatus;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationViewModel"/> class.
        /// </summary>
        /// <param name="privileges">The licensing layer.</param>
        /// <param name="beforeApplicationRuns">True when the dialog is shown before the main window runs.</param>
        public ActivationViewModel(IPrivilegesAdapter privileges, bool beforeApplicationRuns)
        {
            this._privileges = privileges;
            this.Title = beforeApplicationRuns
                ? NonLocalizableStrings.ActivationViewModel_TitleBeforeApplicationRuns
                : NonLocalizableStrings.ActivationViewModel_TitleWhileApplicationRuns;
        }

        /// <summary>
        /// Raised when the licensing layer fails to start or answer.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> ErrorInPrivilegesInitHappened;

        /// <summary>
        /// Raised to ask the user to confirm the deactivation.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> RequireDeactivateWindow;

        /// <summary>
        /// Raised when the deactivation failed.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> ErrorInDeactivationHappened;

        /// <summary>
        /// Gets the title of the dialog.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets a value indicating whether the program is activated.
        /// </summary>
        public bool IsActivated
        {
            get
            {
                return this.AskLicensingLayer(() => this._privileges.IsActivated);
            }
        }

        /// <summary>
        /// Gets the activation status text: activated, not activated, or the failure of the last attempt.
        /// </summary>
        public string ActivationStatus
        {
            get
            {
                return this._activationStatus ?? (this.IsActivated
                    ? NonLocalizableStrings.ActivationViewModel_Activated
                    : NonLocalizableStrings.ActivationViewModel_NotActivated);
            }
        }

        /// <summary>
        /// Gets or sets the activation key typed by the user.
        /// </summary>
        public string ActivationKey { get; set; } = string.Empty;

        /// <summary>
        /// Gets the command that activates the program with the typed key.
        /// </summary>
        public ICommand ActivateCommand => new RelayCommand(parameter => this.Activate());

        /// <summary>
        /// Gets the command that deactivates the program after the user confirmed it; it does nothing when not activated.
        /// </summary>
        public ICommand DeactivateCommand => new RelayCommand(parameter => this.Deactivate());

        /// <summary>
        /// Gets the command that opens the activation debug dialog.
        /// </summary>
        public ICommand ShowDebugCommand => new RelayCommand(parameter => this.ShowDebugView());

        /// <summary>
        /// Asks the licensing layer to activate with the typed key and shows the outcome.
        /// </summary>
        private void Activate()
        {
            bool activated = this.AskLicensingLayer(() => this._privileges.Activate(this.ActivationKey?.Trim()));
            this.ShowStatus(activated ? null : NonLocalizableStrings.ActivationViewModel_Failed);
        }

        /// <summary>
        /// Asks the user to confirm the deactivation; on Yes asks the licensing layer to deactivate.
        /// </summary>
        private void Deactivate()
        {
            if (!this.IsActivated)
            {
                return;
            }

            this.RequireDeactivateWindow?.Invoke(this, new MessageBoxEventArgs(
                NonLocalizableStrings.ActivationViewModel_ConfirmDeactivateTitle,
                NonLocalizableStrings.ActivationViewModel_ConfirmDeactivateText,
                result =>
                {
                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    if (!this.AskLicensingLayer(() => this._privileges.Deactivate()))
                    {
                        this.ErrorInDeactivationHappened?.Invoke(this, new MessageBoxEventArgs(
                            NonLocalizableStrings.ActivationViewModel_Error_DeactivationFailedTitle,
                            NonLocalizableStrings.ActivationViewModel_Error_DeactivationFailed));
                    }

                    this.ShowStatus(null);
                },
                MessageBoxButtons.YesNo));
        }

        /// <summary>
        /// Opens the activation debug dialog. Kept apart because it touches WPF.
        /// </summary>
        private void ShowDebugView()
        {
            new Views.ActivationDebugView { DataContext = new ActivationDebugViewModel(this._privileges) }.ShowDialog();
        }

        /// <summary>
        /// Sets the status text (null: from the activation state) and refreshes the bound state.
        /// </summary>
        /// <param name="status">The status text, or null.</param>
        private void ShowStatus(string status)
        {
            this._activationStatus = status;
            this.InvokePropertyChanged(nameof(this.IsActivated));
            this.InvokePropertyChanged(nameof(this.ActivationStatus));
        }

        /// <summary>
        /// Asks the licensing layer a question; a failure of the layer is reported and answers false.
        /// </summary>
        /// <param name="question">The question to the licensing layer.</param>
        /// <returns>The answer, or false when the layer failed.</returns>
        private bool AskLicensingLayer(Func<bool> question)
        {
            try
            {
                return question();
            }
            catch (Exception)
            {
                this.ErrorInPrivilegesInitHappened?.Invoke(this, new MessageBoxEventArgs(
                    NonLocalizableStrings.ActivationViewModel_Error_licenseInitializingTitle,
                    NonLocalizableStrings.ActivationViewModel_Error_LicenseInitializing));
                return false;
            }
        }
    }
}
