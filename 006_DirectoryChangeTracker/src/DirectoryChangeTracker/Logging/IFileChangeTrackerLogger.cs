/*
 * Disposable logger contract that writes either severity plus text with optional extra info, or a
 * LoggerMessage object.
 */
using System;

namespace DirectoryChangeTracker.Logging
{
    public interface IFileChangeTrackerLogger : IDisposable
    {
        void Write(LogSeverity severity, string message, string additionalInfo = null);
        void Write(LoggerMessage message);
    }
}
