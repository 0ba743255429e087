namespace MultiOneWorkflowGUI.ViewModels
{
    using System;
    using System.Windows.Input;

    using MultiOneWorkflowGUI.Commands;
    using MultiOneWorkflowGUI.Privileges;

    using PrivilegesWrapper;

    /// <summary>
    /// The Activation Debug View model.
    /// </summary>
    public class ActivationDebugViewModel
    {
        #region Fields

        /// <summary>
        /// Debug license controller handles privilages.
        /// </summary>
        private readonly DebugLicenseController _debugLicense;

        /// <summary>
        /// all privilages checked flag.
        /// </summary>
        private bool _allPrivilegesChecked;

        #endregion

        /// <summary>
        /// Initializes a new instance of the ActivationDebugViewModel.
        /// </summary>
        /// <param name="privileges">The privileges .</param>
        internal ActivationDebugViewModel(IPrivilegesAdapter privileges)
        {
            _debugLicense = new DebugLicenseController();
            // Despite its name, this stays true only when every operation is allowed on every
            // feature; one refusal makes it false.
            var atLeastOneFeatureNotEnabled = true;

            foreach (var feature in Enum.GetValues(typeof(Feature)))
            {
                foreach (var operation in Enum.GetValues(typeof(FeatureOperation)))
                {
                    // Every feature and operation pair is checked, so the number of calls is the
                    // count of Feature values times the count of FeatureOperation values.
                    atLeastOneFeatureNotEnabled &= privileges.OperationAllowedOnFeature((Feature)feature, (FeatureOperation)operation);
                }
            }

            // The checkbox starts ticked only when all rights are already granted.
            _allPrivilegesChecked = atLeastOneFeatureNotEnabled;
        }

        /// <summary>
        /// Gets or sets the AllPrivilegesEnabled flag.
        /// </summary>
        public bool AllPrivilegesEnabled
        {
            get
            {
                return _allPrivilegesChecked;
            }

            set
            {
                _allPrivilegesChecked = value;
            }
        }

        /// <summary>
        /// Gets the OK command.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                // A new command object is made on every read of this property.
                return new RelayCommand(x => this.Ok());
            }
        }

        /// <summary>
        /// The Ok Methode.
        /// </summary>
        private void Ok()
        {
            // Rights are only added, never removed: leaving the box unticked changes nothing, and
            // nothing is activated.
            if (_allPrivilegesChecked)
            {
                foreach (var feature in Enum.GetValues(typeof(Feature)))
                {
                    foreach (var operation in Enum.GetValues(typeof(FeatureOperation)))
                    {
                        // Every operation is granted on every feature before a single activation
                        // below.
                        _debugLicense.AddOperationOnFeature((FeatureOperation)operation, (Feature)feature);
                    }
                }

                _debugLicense.Activate();
            }
        }
    }
}
