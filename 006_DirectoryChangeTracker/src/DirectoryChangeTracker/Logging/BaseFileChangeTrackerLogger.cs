/*
 * Abstract logger base; subclasses supply only the writing of a LoggerMessage and disposal.
 */
namespace DirectoryChangeTracker.Logging
{
    /// <summary>
    /// Routes the severity/message overload into <see cref="Write(LoggerMessage)"/>.
    /// </summary>
    public abstract class BaseFileChangeTrackerLogger : IFileChangeTrackerLogger
    {
        public void Write(LogSeverity severity, string message, string additionalInfo = null)
        {
            // additionalInfo passes through unchanged and is null when omitted.
            Write(new LoggerMessage(severity, message, additionalInfo));
        }

        public abstract void Write(LoggerMessage message);

        public abstract void Dispose();
    }
}
