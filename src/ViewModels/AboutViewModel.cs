namespace MultiOneWorkflowGUI.ViewModels
{
    using CommLayerInterface;

    using Languages.Resources;

    using MultiOneWorkflowGUI.Models;

    using Utility;

    /// <summary>
    /// Contains information about the application and hardware.
    /// </summary>
    public class AboutViewModel : ViewModel
    {
        #region Fields

        private readonly ApplicationInformation _model;
        private readonly ICommHandler _commHandler;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutViewModel" /> class.
        /// </summary>
        public AboutViewModel(ApplicationInformation model, ICommHandler commHandler)
        {
            _model = model;
            _commHandler = commHandler;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the version value.
        /// </summary>
        /// <value>The version value.</value>
        public string VersionValue
        {
            get
            {
                return _model.Version;
            }
        }

        /// <summary>
        /// Gets the hardware name value.
        /// </summary>
        /// <value>The hardware name value.</value>
        public string HardwareNameValue
        {
            get
            {
                // This and the other hardware values ask the communication handler again on each
                // read; none are cached.
                return _commHandler.GetApplication();
            }
        }

        /// <summary>
        /// Gets the hardware uniqueid value.
        /// </summary>
        /// <value>The hardware uniqueid value.</value>
        public string HardwareUniqueIdValue
        {
            get
            {
                var uniqueId = _commHandler.GetApplicationUniqueId();

                // A null id from the handler is turned into an empty string so the view always
                // gets a string.
                if (string.IsNullOrEmpty(uniqueId))
                {
                    uniqueId = string.Empty;
                }

                return uniqueId;
            }
        }

        /// <summary>
        /// Gets the hardware version value.
        /// </summary>
        /// <value>The hardware version value.</value>
        public string HardwareVersionValue
        {
            get
            {
                // This throws if GetHardwareVersion returns null, unlike the firmware value below,
                // which has a fallback text.
                return _commHandler.GetHardwareVersion().ToString();
            }
        }

        /// <summary>
        /// Gets the firmware version value.
        /// </summary>
        /// <value>The firmware version value.</value>
        public string FirmwareVersionValue
        {
            get
            {
                // A null firmware version is shown as a localized error text instead of an empty
                // field.
                return _commHandler.GetVersion() ?? WorkflowStrings.AboutViewModel_ErrorGettingVersionNumber;
            }
        }

        /// <summary>
        /// Gets the operating system value.
        /// </summary>
        /// <value>The operating system value.</value>
        public string OperatingSystemValue
        {
            get
            {
                return SystemInfo.OperatingSystemName;
            }
        }

        /// <summary>
        /// Gets the computer name value.
        /// </summary>
        /// <value>The computer name value.</value>
        public string ComputerNameValue
        {
            get
            {
                return SystemInfo.ComputerName;
            }
        }

        /// <summary>
        /// Gets the assembly location value.
        /// </summary>
        /// <value>The assembly location value.</value>
        public string AssemblyLocationValue
        {
            get
            {
                return AssemblyInfo.GetAssemblyLocation();
            }
        }

        /// <summary>
        /// Gets the running as admin value.
        /// </summary>
        /// <value>The running as admin value.</value>
        public string RunningAsAdministratorValue
        {
            get
            {
                // The flag is turned into localized Yes or No text for display.
                if (!SystemInfo.RunningAsAdministrator)
                {
                    return WorkflowStrings.Generic_No;
                }

                return WorkflowStrings.Generic_Yes;
            }
        }

        /// <summary>
        /// Gets the culture info value.
        /// </summary>
        /// <value>The culture info value.</value>
        public string CultureInfoValue
        {
            get
            {
                return SystemInfo.CultureInfoSummary;
            }
        }

        #endregion
    }
}
