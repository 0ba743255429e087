namespace MultiOneWorkflowGUI.ViewModels
{
    using System.Windows;
    using System.Windows.Input;

    using Activities;

    using MultiOneWorkflowCore;

    using MultiOneWorkflowGUI.Commands;
    using MultiOneWorkflowGUI.Services;

    using Utility;

    /// <summary>
    /// View model of a wizard step page: a message, its feedback type and the commands that answer the workflow.
    /// </summary>
    public class GenericViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// The file system service of the open file page; null on other pages.
        /// </summary>
        private readonly IFileSystemService _fileSystemService;

        /// <summary>
        /// The message shown on the page.
        /// </summary>
        private string _message;

        /// <summary>
        /// The feedback type of the page.
        /// </summary>
        private ViewFeedbackType _feedbackType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericViewModel"/> class for a page showing a message.
        /// </summary>
        /// <param name="storage">The workflow storage.</param>
        /// <param name="feedbackType">The feedback type of the page.</param>
        /// <param name="message">The message shown on the page.</param>
        /// <param name="visibility">The visibility offered to the page for binding.</param>
        public GenericViewModel(WorkflowStorage storage, ViewFeedbackType feedbackType, string message, Visibility visibility = Visibility.Visible)
            : base(storage)
        {
            this._feedbackType = feedbackType;
            this._message = message;
            this.Visibility = visibility;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericViewModel"/> class for the single-shot open file page.
        /// In barcode mode the scanner is started and a scan chooses the file.
        /// </summary>
        /// <param name="storage">The workflow storage.</param>
        /// <param name="fileSystemService">The service showing the open file dialog.</param>
        /// <param name="scanningService">The barcode scanning service.</param>
        public GenericViewModel(WorkflowStorage storage, IFileSystemService fileSystemService, IScanningService scanningService)
            : this(storage, ViewFeedbackType.Neutral, string.Empty)
        {
            this._fileSystemService = fileSystemService;
            this.ScanningService = scanningService;

            if (this.Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.SingleFromBarcode)
            {
                scanningService.BarcodeScanned += this.BarcodeScanningServiceOnBarcodeScanned;
                scanningService.Start();
            }
        }

        #endregion

        #region Bindable properties

        /// <summary>
        /// Gets or sets the message shown on the page.
        /// </summary>
        public string Message
        {
            get
            {
                return this._message;
            }

            set
            {
                this._message = value;
                this.InvokePropertyChanged(nameof(this.Message));
            }
        }

        /// <summary>
        /// Gets or sets the feedback type of the page.
        /// </summary>
        public ViewFeedbackType FeedbackType
        {
            get
            {
                return this._feedbackType;
            }

            set
            {
                this._feedbackType = value;
                this.InvokePropertyChanged(nameof(this.FeedbackType));
            }
        }

        /// <summary>
        /// Gets the visibility given to the page.
        /// </summary>
        public Visibility Visibility { get; }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the command that retries the failed step.
        /// </summary>
        public ICommand RetryCommand => new RelayCommand(parameter => this.Answer(UserAction.Retry));

        /// <summary>
        /// Gets the command that skips the failed step.
        /// </summary>
        public ICommand SkipCommand => new RelayCommand(parameter => this.Answer(UserAction.Skip));

        /// <summary>
        /// Gets the command that exits the workflow.
        /// </summary>
        public ICommand ExitCommand => new RelayCommand(parameter => this.Answer(UserAction.Exit));

        /// <summary>
        /// Gets the command that confirms the page and continues.
        /// </summary>
        public virtual ICommand OkCommand => new RelayCommand(parameter => this.Answer(UserAction.Continue));

        /// <summary>
        /// Gets the command that proceeds despite a warning.
        /// </summary>
        public ICommand ProceedCommand => new RelayCommand(parameter => this.Answer(UserAction.Continue));

        /// <summary>
        /// Gets the command that tells the workflow a device is connected.
        /// </summary>
        public ICommand DeviceConnectedCommand => new RelayCommand(parameter => this.Answer(UserAction.Continue));

        /// <summary>
        /// Gets the command that shows the open file dialog.
        /// </summary>
        public ICommand ShowOpenFileCommand => new RelayCommand(parameter => new ShowOpenFileWindowCommand().Execute(this.Storage, this._fileSystemService));

        #endregion

        /// <summary>
        /// Answers the workflow with a user action, set off the UI thread.
        /// </summary>
        /// <param name="userAction">The user action.</param>
        protected void Answer(UserAction userAction)
        {
            Threading.ThreadedExecution(() => this.Storage.UserAction = userAction, userAction + "Thread");
        }
    }
}
