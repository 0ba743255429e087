// Stand-in for the outside library "Logging": creates loggers that append timestamped lines to
// log files.
namespace Logging
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Kinds of log targets.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// A text file; the target string is its path.
        /// </summary>
        FileLog
    }

    /// <summary>
    /// Writes log lines.
    /// </summary>
    public interface ILogging
    {
        /// <summary>
        /// Logs an information line.
        /// </summary>
        /// <param name="message">The message.</param>
        void Info(string message);

        /// <summary>
        /// Logs an error line.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception that caused the error, if any.</param>
        void Error(string message, Exception exception = null);

        /// <summary>
        /// Logs a fatal error line.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception that caused the error, if any.</param>
        /// <param name="details">Further details, if any.</param>
        void Fatal(string message, Exception exception = null, string details = null);
    }

    /// <summary>
    /// Creates loggers.
    /// </summary>
    public static class LoggerFactory
    {
        /// <summary>
        /// Creates a logger that writes to every given target.
        /// </summary>
        /// <param name="name">The name of the log, written at the head of each line.</param>
        /// <param name="targets">The targets: kind and path.</param>
        /// <param name="rolling">True to move a file that has grown past its size limit aside and start a new one.</param>
        /// <returns>The logger.</returns>
        public static ILogging CreateLogger(string name, List<Tuple<LogType, string>> targets, bool rolling)
        {
            return new FileLogger(name, targets.Where(target => target.Item1 == LogType.FileLog).Select(target => target.Item2).ToList(), rolling);
        }

        /// <summary>
        /// A logger that appends timestamped lines to files.
        /// </summary>
        private sealed class FileLogger : ILogging
        {
            /// <summary>
            /// The size in bytes past which a rolling log file is moved aside.
            /// </summary>
            private const long MaximumFileSize = 1024 * 1024;

            /// <summary>
            /// Serialises writes from several threads.
            /// </summary>
            private readonly object syncRoot = new object();

            /// <summary>
            /// The name of the log.
            /// </summary>
            private readonly string name;

            /// <summary>
            /// The paths of the log files.
            /// </summary>
            private readonly List<string> paths;

            /// <summary>
            /// Whether the files roll over.
            /// </summary>
            private readonly bool rolling;

            /// <summary>
            /// Initializes a new instance of the <see cref="FileLogger"/> class.
            /// </summary>
            /// <param name="name">The name of the log.</param>
            /// <param name="paths">The paths of the log files.</param>
            /// <param name="rolling">Whether the files roll over.</param>
            public FileLogger(string name, List<string> paths, bool rolling)
            {
                this.name = name;
                this.paths = paths;
                this.rolling = rolling;
            }

            /// <inheritdoc />
            public void Info(string message)
            {
                this.Write("INFO", message);
            }

            /// <inheritdoc />
            public void Error(string message, Exception exception = null)
            {
                this.Write("ERROR", exception == null ? message : message + " " + exception);
            }

            /// <inheritdoc />
            public void Fatal(string message, Exception exception = null, string details = null)
            {
                var text = exception == null ? message : message + " " + exception;
                this.Write("FATAL", details == null ? text : text + " " + details);
            }

            /// <summary>
            /// Appends one timestamped line to every file, creating its folder.
            /// </summary>
            /// <param name="level">The level of the line.</param>
            /// <param name="message">The message.</param>
            private void Write(string level, string message)
            {
                var line = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}{4}",
                    DateTime.Now,
                    level,
                    this.name,
                    message,
                    Environment.NewLine);

                lock (this.syncRoot)
                {
                    foreach (var path in this.paths)
                    {
                        var folder = Path.GetDirectoryName(Path.GetFullPath(path));
                        Directory.CreateDirectory(folder);
                        if (this.rolling && File.Exists(path) && new FileInfo(path).Length > MaximumFileSize)
                        {
                            var previous = path + ".1";
                            File.Delete(previous);
                            File.Move(path, previous);
                        }

                        File.AppendAllText(path, line);
                    }
                }
            }
        }
    }
}
