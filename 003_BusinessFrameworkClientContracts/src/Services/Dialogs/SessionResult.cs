/*
 * Outcome of a session: the main form result and an exception, if any.
 */
using System;

namespace BusinessFramework.Client.Contracts.Services.Dialogs
{
    public sealed class SessionResult
    {
        public Exception Exception { get; set; }

        public MainFormResult Result { get; set; }
    }
}
