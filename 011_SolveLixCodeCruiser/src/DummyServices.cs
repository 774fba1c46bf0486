/*
 * Provides logger and message-box implementations that do nothing: logging discards every call and
 * every dialog reports the affirmative answer, so calling code proceeds without output or user
 * interaction. A settings service extends the shared base settings and reports that system objects
 * cannot be edited.
 */
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using System.Diagnostics;
using System.IO;

namespace SolveLix.CodeCruiser
{
    internal sealed class DummyLogger : ILogger
    {
        public void Write(TraceEventType traceEventType, System.Exception exc, string message, params object[] args) { }
        /// <summary>
        /// Returns null, so any caller opening the log stream must cope with having no stream.
        /// </summary>
        public Stream OpenLogStream() => null;
    }

    internal sealed class DummyMessageBoxService : IMessageBoxService
    {
        public void ShowError(string message, string description = null, System.Exception exception = null, bool openDetails = true) { }
        public void ShowWarning(string message, string description = null) { }
        public void ShowInformation(string message, string description = null) { }
        /// <summary>
        /// Returns true even when cancelByDefault is set, so each confirmation lets the action go
        /// ahead.
        /// </summary>
        public bool ShowConfirmation(string message, string title = null, string description = null, string imageName = null,
            bool cancelByDefault = false) => true;

        public bool ShowDeleteConfirmation() => true;
        /// <summary>
        /// Both overloads return OK whatever buttons are requested.
        /// </summary>
        public DialogResult ShowMessage(string message, string title = null, string description = null, string imageName = null,
            MessageBoxButtons buttons = MessageBoxButtons.OK) => DialogResult.OK;
        public DialogResult ShowMessage(string message, string title = null, string description = null, MessageBoxIcon icon = MessageBoxIcon.None,
            MessageBoxButtons buttons = MessageBoxButtons.OK) => DialogResult.OK;
    }

    internal sealed class CodeCruiserAppSettingsService : Common.BaseAppSettingsService, ICodeCruiserAppSettingsService
    {
        public bool EditSystemObjects => false;
    }
}
