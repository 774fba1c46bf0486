using System;
using System.Diagnostics;
using System.IO;

namespace SolveLix.Common
{
    /// <summary>
    /// Time-stamped notes of the application's start-up steps, appended to a log file in the
    /// temp folder, so a start that hangs or fails can be traced. Writing never throws.
    /// </summary>
    public static class StartupTrace
    {
        private static readonly object Sync = new object();

        public static string LogFilePath { get; } = Path.Combine(Path.GetTempPath(), "SolveLix.Startup.log");

        public static void Write(string message)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{Environment.CurrentManagedThreadId}] {message}";
            Debug.WriteLine(line);
            try
            {
                lock (Sync)
                {
                    File.AppendAllText(LogFilePath, line + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
