/*
 * Collects trace output in an in-memory StringBuilder and raises a property-change notification
 * for Trace after each write, so a bound view can pick up the accumulated text.
 */
using System.Text;
using SolveLix.Common.Diagnostics;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    public sealed class NotifyTraceListener : NotifyObject, ITraceListener
    {
        public NotifyTraceListener()
        {
            Trace = new StringBuilder();
        }

        #region ITraceListener Implementation

        public void Write(string message)
        {
            Trace.Append(message);

            OnPropertyChanged(nameof(Trace));
        }

        public void WriteLine(string message)
        {
            Trace.AppendLine(message);

            OnPropertyChanged(nameof(Trace));
        }

        /// <summary>
        /// Unlike the writes, clearing raises no change notification; listeners see the emptied
        /// text only at the next write.
        /// </summary>
        public void Clear()
        {
            Trace.Clear();
        }

        #endregion

        public StringBuilder Trace { get; private set; }
    }
}
