/*
 * Implements the message service by writing every level, from trace to fatal, to
 * System.Diagnostics.Trace as a single line without a level prefix. Each If variant writes only
 * when its condition is true.
 */
using System.Diagnostics;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Messages
{
    internal sealed class TraceMessageService : IMessageService
    {
        /// <summary>
        /// Every other method funnels into this one, so changing the output here changes all levels
        /// at once.
        /// </summary>
        public void Trace(string message, params object[] args)
        {
            // Fully qualified because this class's own Trace method would otherwise hide
            // System.Diagnostics.Trace.
            System.Diagnostics.Trace.WriteLine(message);
        }

        public void TraceIf(bool condition, string message, params object[] args)
        {
            if (condition) Trace(message, args);
        }

        public void Debug(string message, params object[] args)
        {
            Trace(message, args);
        }

        public void DebugIf(bool condition, string message, params object[] args)
        {
            if (condition) Trace(message, args);
        }

        public void Info(string message, params object[] args)
        {
            Trace(message, args);
        }

        public void InfoIf(bool condition, string message, params object[] args)
        {
            if (condition) Trace(message, args);
        }

        public void Warn(string message, params object[] args)
        {
            Trace(message, args);
        }

        public void WarnIf(bool condition, string message, params object[] args)
        {
            if (condition) Trace(message, args);
        }

        public void Error(string message, params object[] args)
        {
            Trace(message, args);
        }

        public void ErrorIf(bool condition, string message, params object[] args)
        {
            if (condition) Trace(message, args);
        }

        public void Fatal(string message, params object[] args)
        {
            Trace(message, args);
        }

        public void FatalIf(bool condition, string message, params object[] args)
        {
            if (condition) Trace(message, args);
        }
    }
}
