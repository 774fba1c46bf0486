/*
 * Collects written text in a single StringBuilder and raises a change notification named Builder
 * after every append, so anything watching the trace can re-read the whole text. Write and
 * WriteLine share the builder, and Dispose drops it.
 */
using System;
using System.Text;
using SolveLix.ViewModels.Properties;
using SolveLix.Common.Logging;

namespace SolveLix.ViewModels.Logging
{
    /// <summary>
    /// Trace that can be shown in controls.
    /// </summary>
    public sealed class NotifedTrace : NotifyObject, ITrace, IDisposable
    {
        public NotifedTrace()
        {
            Builder = new StringBuilder();
        }

        public StringBuilder Builder { get; private set; }

        public void Write(string message)
        {
            Builder.Append(message);
            OnPropertyChanged("Builder");
        }

        public void WriteLine(string message = null)
        {
            // A null or empty message still ends the current line, so WriteLine() produces a blank
            // line.
            if (string.IsNullOrEmpty(message))
            {
                Builder.AppendLine();
            }
            else
            {
                Builder.AppendLine(message);
            }
            OnPropertyChanged("Builder");
        }

        #region IDisposable Implementation

        public void Dispose()
        {
            // After this, Builder reads null, so Write and WriteLine belong before disposal.
            Builder = null;
        }

        #endregion
    }
}
