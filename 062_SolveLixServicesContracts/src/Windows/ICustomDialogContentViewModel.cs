using System;

namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// Dialog content that brings its own buttons and closes the dialog itself.
    /// </summary>
    public interface ICustomDialogContentViewModel
    {
        string Header { get; }

        /// <summary>
        /// Receives the action that closes the dialog with a result; it returns false when the
        /// dialog stays open.
        /// </summary>
        void Initialize(Func<DialogResult, bool> closeAction);

        /// <summary>
        /// The result to report when the window is closed, or null to leave the choice to the
        /// caller.
        /// </summary>
        DialogResult? WindowClosing();
    }
}
