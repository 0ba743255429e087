// Stand-in for the outside library "Utility": helpers for assembly information (application data
// folder, trial time bomb, user software key), system information, background threads, opening a
// file in its default viewer and naming features by id.
namespace Utility
{
    using System;
    using System.Collections.Concurrent;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Information taken from the entry program's assembly.
    /// </summary>
    public static class AssemblyInfo
    {
        /// <summary>
        /// Metadata key of the end date of the trial period (a time-bombed build carries it).
        /// </summary>
        private const string TimeBombKey = "TimeBomb";

        /// <summary>
        /// Metadata key of the user software key flag.
        /// </summary>
        private const string UserSoftwareKeyKey = "UserSoftwareKey";

        /// <summary>
        /// Gets the entry program's assembly (this assembly when there is no entry assembly).
        /// </summary>
        private static Assembly EntryAssembly
        {
            get
            {
                return Assembly.GetEntryAssembly() ?? typeof(AssemblyInfo).Assembly;
            }
        }

        /// <summary>
        /// Gets the program's folder for application data: a folder under the user's application
        /// data folder named after the program plus a hash of the program's path.
        /// </summary>
        /// <returns>The folder path (not created here).</returns>
        public static string GetApplicationDataPathWithApplicationSpecificHash()
        {
            var assembly = EntryAssembly;
            string hash;
            using (var sha = SHA256.Create())
            {
                var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(assembly.Location.ToUpperInvariant()));
                hash = string.Concat(bytes.Take(8).Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
            }

            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                string.Format("{0}_{1}", assembly.GetName().Name, hash));
        }

        /// <summary>
        /// Gets the location of the program's assembly.
        /// </summary>
        /// <returns>The full path of the program's assembly file.</returns>
        public static string GetAssemblyLocation()
        {
            return EntryAssembly.Location;
        }

        /// <summary>
        /// Tells whether the program carries a time bomb (an end date of a trial period).
        /// </summary>
        /// <returns>True when the program's metadata holds a trial end date.</returns>
        public static bool GetTimeBomb()
        {
            return GetMetadata(TimeBombKey) != null;
        }

        /// <summary>
        /// Tells whether today lies before the end of the trial period.
        /// </summary>
        /// <returns>True within the trial period; false after it or without a valid end date.</returns>
        public static bool WithinTrialPeriod()
        {
            return DateTime.Now < EndOfTrialPeriod();
        }

        /// <summary>
        /// Gets the end of the trial period from the program's metadata.
        /// </summary>
        /// <returns>The end date; <see cref="DateTime.MinValue"/> when none or an unreadable one is given.</returns>
        public static DateTime EndOfTrialPeriod()
        {
            DateTime end;
            return DateTime.TryParse(GetMetadata(TimeBombKey), CultureInfo.InvariantCulture, DateTimeStyles.None, out end)
                ? end
                : DateTime.MinValue;
        }

        /// <summary>
        /// Tells whether the program is built with a user software key.
        /// </summary>
        /// <returns>True when the program's metadata says "true" for the user software key.</returns>
        public static bool GetUserSoftwareKey()
        {
            bool enabled;
            return bool.TryParse(GetMetadata(UserSoftwareKeyKey), out enabled) && enabled;
        }

        /// <summary>
        /// Reads an assembly metadata value of the program.
        /// </summary>
        /// <param name="key">The metadata key.</param>
        /// <returns>The value, or null when the program does not carry it.</returns>
        private static string GetMetadata(string key)
        {
            return EntryAssembly.GetCustomAttributes<AssemblyMetadataAttribute>()
                .Where(attribute => attribute.Key == key)
                .Select(attribute => attribute.Value)
                .FirstOrDefault();
        }
    }

    /// <summary>
    /// Information about the computer the program runs on.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// Gets the name of the operating system.
        /// </summary>
        public static string OperatingSystemName
        {
            get
            {
                return Environment.OSVersion.VersionString;
            }
        }

        /// <summary>
        /// Gets the name of the computer.
        /// </summary>
        public static string ComputerName
        {
            get
            {
                return Environment.MachineName;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the program runs with administrator rights.
        /// </summary>
        public static bool RunningAsAdministrator
        {
            get
            {
                using (var identity = WindowsIdentity.GetCurrent())
                {
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
        }

        /// <summary>
        /// Gets the current culture and UI culture.
        /// </summary>
        public static string CultureInfoSummary
        {
            get
            {
                return string.Format("Culture: {0}, UI culture: {1}", CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name);
            }
        }

        /// <summary>
        /// Gets all system information in one line.
        /// </summary>
        public static string FullSystemInfo
        {
            get
            {
                return string.Format(
                    "Operating system: {0}, 64 bit: {1}, computer: {2}, user: {3}, administrator: {4}, CLR: {5}, {6}",
                    OperatingSystemName,
                    Environment.Is64BitOperatingSystem,
                    ComputerName,
                    Environment.UserName,
                    RunningAsAdministrator,
                    Environment.Version,
                    CultureInfoSummary);
            }
        }
    }

    /// <summary>
    /// Runs work on background threads.
    /// </summary>
    public static class Threading
    {
        /// <summary>
        /// Runs an action on a new named background thread and returns at once.
        /// </summary>
        /// <param name="action">The action to run.</param>
        /// <param name="name">The name of the thread.</param>
        public static void ThreadedExecution(Action action, string name)
        {
            var thread = new Thread(() => action()) { Name = name, IsBackground = true };
            thread.Start();
        }
    }

    /// <summary>
    /// Starts processes.
    /// </summary>
    public static class Process
    {
        /// <summary>
        /// Opens a file in its default viewer.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        /// <exception cref="FileNotFoundException">The file does not exist.</exception>
        /// <exception cref="System.ComponentModel.Win32Exception">No viewer could open the file.</exception>
        public static void StartProcess(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The file does not exist.", path);
            }

            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(path) { UseShellExecute = true });
        }
    }

    /// <summary>
    /// Names features by their id, from the names registered when a feature file was read.
    /// </summary>
    public static class FeatureSet
    {
        /// <summary>
        /// The short and long name of each registered feature id.
        /// </summary>
        private static readonly ConcurrentDictionary<int, Tuple<string, string>> Names = new ConcurrentDictionary<int, Tuple<string, string>>();

        /// <summary>
        /// Registers (or replaces) the names of a feature.
        /// </summary>
        /// <param name="featureId">The feature id.</param>
        /// <param name="shortName">The short name.</param>
        /// <param name="longName">The long name.</param>
        public static void Register(int featureId, string shortName, string longName)
        {
            Names[featureId] = Tuple.Create(shortName, longName);
        }

        /// <summary>
        /// Gets the short name of a feature.
        /// </summary>
        /// <param name="featureId">The feature id.</param>
        /// <returns>The registered short name, or the id as text when none is registered.</returns>
        public static string GetShortNameByFeatureId(int featureId)
        {
            Tuple<string, string> names;
            return Names.TryGetValue(featureId, out names) ? names.Item1 : featureId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the long name of a feature.
        /// </summary>
        /// <param name="featureId">The feature id.</param>
        /// <returns>The registered long name, or the id as text when none is registered.</returns>
        public static string GetLongNameByFeatureId(int featureId)
        {
            Tuple<string, string> names;
            return Names.TryGetValue(featureId, out names) ? names.Item2 : featureId.ToString(CultureInfo.InvariantCulture);
        }
    }
}
