/*
 * A disposable logger that writes either severity-tagged text or a LoggerMessage.
 */
using System;

namespace SolveLix.Common.Logging
{
    public interface ILogger : IDisposable
    {
        void Write(LogSeverity severity, string message, string additionalInfo = null);
        void Write(LoggerMessage message);
    }
}
