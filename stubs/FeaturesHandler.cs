// Stand-in for the outside library "FeaturesHandler": the common view of one device feature and
// the steps of the open-file activity. It holds only these declarations; the features themselves
// are read and written by the workflow core and engine stand-ins.
namespace FeaturesHandler
{
    /// <summary>
    /// One feature of a device: its id, names and value.
    /// </summary>
    public interface IFeatureInfo
    {
        /// <summary>
        /// Gets the feature id.
        /// </summary>
        int FeatureId { get; }

        /// <summary>
        /// Gets the short name of the feature.
        /// </summary>
        string ShortName { get; }

        /// <summary>
        /// Gets the long name of the feature.
        /// </summary>
        string LongName { get; }

        /// <summary>
        /// Gets the value of the feature as text.
        /// </summary>
        string Value { get; }
    }
}

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Steps of the open-file activity.
    /// </summary>
    public enum OpenFileActivityStep
    {
        /// <summary>
        /// Shows the status of reading the chosen file (shown as the file error page when reading failed).
        /// </summary>
        ShowReadingStatus
    }
}
