/*
 * Holds one immutable log entry: the constructor sets severity, message and extra details once,
 * and getter-only properties expose them unchanged.
 */
namespace SolveLix.Common.Logging
{
    /// <summary>
    /// One message written to an <see cref="ILogger"/>.
    /// </summary>
    public sealed class LoggerMessage
    {
        public LoggerMessage(LogSeverity severity, string message, string additionalInfo = null)
        {
            Severity = severity;
            Message = message;
            // Stays null when the caller passes no additional info.
            AdditionalInfo = additionalInfo;
        }

        public LogSeverity Severity { get; }

        public string Message { get; }

        public string AdditionalInfo { get; }
    }
}
