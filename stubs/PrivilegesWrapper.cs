// Stand-in for the outside library "PrivilegesWrapper": the program's access to the licence
// server (activation, genuineness check, privileges per feature). This stand-in has no licence
// server behind it and ALWAYS refuses: it is never activated, every activation, deactivation and
// privilege request fails, no operation is allowed and no licence is genuine.
namespace PrivilegesWrapper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Features of the program that privileges are granted on.
    /// </summary>
    public enum Feature
    {
        /// <summary>
        /// Configuring devices from feature files.
        /// </summary>
        DeviceConfiguration,

        /// <summary>
        /// Writing schedules to devices.
        /// </summary>
        Scheduler,

        /// <summary>
        /// Logging configured devices to files.
        /// </summary>
        DataLogging,

        /// <summary>
        /// Producing label data.
        /// </summary>
        LabelData
    }

    /// <summary>
    /// Operations on a feature.
    /// </summary>
    public enum FeatureOperation
    {
        /// <summary>
        /// Reading.
        /// </summary>
        Read,

        /// <summary>
        /// Writing.
        /// </summary>
        Write
    }

    /// <summary>
    /// Results of the licence genuineness check.
    /// </summary>
    public enum LicenseGenuineResult
    {
        /// <summary>
        /// The licence is genuine.
        /// </summary>
        Ok,

        /// <summary>
        /// The licence is not genuine.
        /// </summary>
        Failed,

        /// <summary>
        /// The licence server could not be reached.
        /// </summary>
        ConnectionToTheServerFailed,

        /// <summary>
        /// The licence server could not be reached; the next attempt is due in five hours.
        /// </summary>
        ConnectionToTheServerFailedWaitFiveHours
    }

    /// <summary>
    /// Access to the licensing layer.
    /// </summary>
    public interface IPrivilegesAdapter
    {
        /// <summary>
        /// Gets a value indicating whether the product is activated.
        /// </summary>
        bool IsActivated { get; }

        /// <summary>
        /// Gets a value indicating whether the user deactivated the product.
        /// </summary>
        bool IsDeactivatedByUser { get; }

        /// <summary>
        /// Gets the licence details for display.
        /// </summary>
        /// <returns>Detail name and value pairs.</returns>
        Dictionary<string, string> GetDisplayableLicenseDetails();

        /// <summary>
        /// Gets the granted privileges for display.
        /// </summary>
        /// <returns>Feature and privilege pairs.</returns>
        Dictionary<string, string> GetDisplayablePrivileges();

        /// <summary>
        /// Gets the code of additional privileges for display.
        /// </summary>
        /// <returns>The code; empty when there is none.</returns>
        string GetDisplayableBackdoorCode();

        /// <summary>
        /// Checks whether the licence is genuine.
        /// </summary>
        /// <param name="checkOnline">True to ask the licence server even if a recent answer is known.</param>
        /// <returns>The result of the check.</returns>
        LicenseGenuineResult IsLicenseGenuine(bool checkOnline);

        /// <summary>
        /// Tells whether an operation is allowed on a feature.
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>True when allowed.</returns>
        bool OperationAllowedOnFeature(Feature feature, FeatureOperation operation);

        /// <summary>
        /// Activates the product with a key.
        /// </summary>
        /// <param name="key">The activation key.</param>
        /// <returns>True when the product was activated.</returns>
        bool Activate(string key);

        /// <summary>
        /// Deactivates the product.
        /// </summary>
        /// <returns>True when the product was deactivated.</returns>
        bool Deactivate();

        /// <summary>
        /// Requests privileges for operations on features.
        /// </summary>
        /// <param name="operations">The requested operation and feature pairs.</param>
        /// <returns>True when the privileges were granted.</returns>
        bool RequestOperationsOnFeatures(IEnumerable<Tuple<FeatureOperation, Feature>> operations);
    }

    /// <summary>
    /// The licensing layer. Without a licence server it refuses everything.
    /// </summary>
    public class PrivilegesInterfaceWrapper : IPrivilegesAdapter
    {
        /// <summary>
        /// Gets a value indicating whether the product is activated: never.
        /// </summary>
        public bool IsActivated
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the user deactivated the product: never (it was never activated).
        /// </summary>
        public bool IsDeactivatedByUser
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the licence details for display.
        /// </summary>
        /// <returns>The licence state: not activated.</returns>
        public Dictionary<string, string> GetDisplayableLicenseDetails()
        {
            return new Dictionary<string, string>
                {
                    { "Licence", "not activated" },
                    { "Licence server", "not available" }
                };
        }

        /// <summary>
        /// Gets the granted privileges for display.
        /// </summary>
        /// <returns>Each feature with "none".</returns>
        public Dictionary<string, string> GetDisplayablePrivileges()
        {
            return Enum.GetValues(typeof(Feature)).Cast<Feature>().ToDictionary(feature => feature.ToString(), feature => "none");
        }

        /// <summary>
        /// Gets the code of additional privileges for display.
        /// </summary>
        /// <returns>Always empty: there are no additional privileges.</returns>
        public string GetDisplayableBackdoorCode()
        {
            return string.Empty;
        }

        /// <summary>
        /// Checks whether the licence is genuine.
        /// </summary>
        /// <param name="checkOnline">True to ask the licence server even if a recent answer is known.</param>
        /// <returns>Always <see cref="LicenseGenuineResult.Failed"/>: there is no licence.</returns>
        public LicenseGenuineResult IsLicenseGenuine(bool checkOnline)
        {
            return LicenseGenuineResult.Failed;
        }

        /// <summary>
        /// Tells whether an operation is allowed on a feature.
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>Always false: nothing is granted.</returns>
        public bool OperationAllowedOnFeature(Feature feature, FeatureOperation operation)
        {
            return false;
        }

        /// <summary>
        /// Activates the product with a key.
        /// </summary>
        /// <param name="key">The activation key.</param>
        /// <returns>Always false: there is no licence server to accept a key.</returns>
        public bool Activate(string key)
        {
            return false;
        }

        /// <summary>
        /// Deactivates the product.
        /// </summary>
        /// <returns>Always false: the product is not activated.</returns>
        public bool Deactivate()
        {
            return false;
        }

        /// <summary>
        /// Requests privileges for operations on features.
        /// </summary>
        /// <param name="operations">The requested operation and feature pairs.</param>
        /// <returns>Always false: there is no licence server to grant them.</returns>
        public bool RequestOperationsOnFeatures(IEnumerable<Tuple<FeatureOperation, Feature>> operations)
        {
            return false;
        }
    }
}
