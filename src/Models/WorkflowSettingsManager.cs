namespace MultiOneWorkflowGUI.Models
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Loads and saves the user preferences (<see cref="WorkflowSettings"/>) as the file WorkflowSettings.xml
    /// in the application data folder of the program.
    /// </summary>
    public static class WorkflowSettingsManager
    {
        #region Fields

        /// <summary>
        /// The name of the settings file.
        /// </summary>
        private const string SettingsFileName = "WorkflowSettings.xml";

        /// <summary>
        /// Guards the one-time load.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// The loaded settings; null until first used.
        /// </summary>
        private static WorkflowSettings _settings;

        /// <summary>
        /// Whether an existing settings file could not be read.
        /// </summary>
        private static bool _hasLoadFailure;

        #endregion

        /// <summary>
        /// Gets the settings. They are loaded on first use; a missing or unreadable file gives the defaults.
        /// </summary>
        public static WorkflowSettings Settings
        {
            get
            {
                EnsureLoaded();
                return _settings;
            }
        }

        /// <summary>
        /// Gets a value indicating whether an existing settings file could not be read, so the defaults are used.
        /// </summary>
        public static bool HasLoadFailure
        {
            get
            {
                EnsureLoaded();
                return _hasLoadFailure;
            }
        }

        /// <summary>
        /// Gets the full path of the settings file.
        /// </summary>
        private static string SettingsFilePath
        {
            get
            {
                return Path.Combine(Utility.AssemblyInfo.GetApplicationDataPathWithApplicationSpecificHash(), SettingsFileName);
            }
        }

        /// <summary>
        /// Writes the settings to the settings file, creating its folder. Any failure reaches the caller.
        /// </summary>
        public static void Save()
        {
            var settings = Settings;
            string path = SettingsFilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(typeof(WorkflowSettings)).Serialize(stream, settings);
            }
        }

        /// <summary>
        /// Loads the settings file once.
        /// </summary>
        private static void EnsureLoaded()
        {
            lock (SyncRoot)
            {
                if (_settings != null)
                {
                    return;
                }

                try
                {
                    string path = SettingsFilePath;
                    if (!File.Exists(path))
                    {
                        _settings = new WorkflowSettings();
                        return;
                    }

                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        _settings = (WorkflowSettings)new XmlSerializer(typeof(WorkflowSettings)).Deserialize(stream) ?? new WorkflowSettings();
                    }
                }
                catch (Exception)
                {
                    // A file that exists but cannot be read (or a folder that cannot be found)
                    // falls back to the defaults and is reported through HasLoadFailure.
                    _settings = new WorkflowSettings();
                    _hasLoadFailure = true;
                }
            }
        }
    }
}
