/*
 * Console logger that colours each line by severity and adds any extra info in parentheses.
 */
using System;
using DirectoryChangeTracker.Utils;

namespace DirectoryChangeTracker.Logging
{
    /// <summary>
    /// Prints each message on the console: warnings in yellow, errors in red.
    /// </summary>
    public sealed class ConsoleFileChangeTrackerLogger : BaseFileChangeTrackerLogger
    {
        public override void Write(LoggerMessage message)
        {
            // Any other severity keeps the console's current foreground colour.
            var color = message.Severity == LogSeverity.Error ? ConsoleColor.Red
                : message.Severity == LogSeverity.Warning ? ConsoleColor.Yellow
                : Console.ForegroundColor;
            // For example, message "Patched" with info "a.txt" prints "Patched (a.txt)"; null or
            // empty info prints the message alone.
            ConsoleHelper.WriteLine(string.IsNullOrEmpty(message.AdditionalInfo) ? message.Message : $"{message.Message} ({message.AdditionalInfo})", color);
        }

        /// <summary>
        /// Holds no resources, so disposing does nothing.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
