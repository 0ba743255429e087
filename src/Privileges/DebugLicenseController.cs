namespace MultiOneWorkflowGUI.Privileges
{
    using System;
    using System.Collections.Generic;

    using PrivilegesWrapper;

    /// <summary>
    /// Collects operations on features and asks the licensing layer to grant them.
    /// </summary>
    internal class DebugLicenseController
    {
        /// <summary>
        /// The collected operation and feature pairs.
        /// </summary>
        private readonly List<Tuple<FeatureOperation, Feature>> _operations = new List<Tuple<FeatureOperation, Feature>>();

        /// <summary>
        /// Adds an operation on a feature to the request.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="feature">The feature.</param>
        internal void AddOperationOnFeature(FeatureOperation operation, Feature feature)
        {
            this._operations.Add(Tuple.Create(operation, feature));
        }

        /// <summary>
        /// Submits the collected operations to the licensing layer.
        /// </summary>
        /// <returns>True when the licensing layer granted them.</returns>
        internal bool Activate()
        {
            IPrivilegesAdapter privileges = new PrivilegesInterfaceWrapper();
            return privileges.RequestOperationsOnFeatures(this._operations);
        }
    }
}
