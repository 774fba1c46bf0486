/*
 * Extends the base dialog command set with named footer commands. Each is a get-only
 * IDialogCommand, so a dialog binds to whichever ones it needs.
 */
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs
{
    /// <summary>
    /// Holds common apply commands for dialog's footer.
    /// </summary>
    public interface ICodeCruiserDialogCommands : IDialogCommands
    {
        /// <summary>
        /// Implementations supply the command instances, and callers cannot replace them.
        /// </summary>
        IDialogCommand Save { get; }

        IDialogCommand SaveAs { get; }

        IDialogCommand Discard { get; }

        IDialogCommand CleanUp { get; }

        IDialogCommand Preview { get; }

        IDialogCommand Export { get; }

        IDialogCommand Import { get; }

        IDialogCommand Reset { get; }

        IDialogCommand Apply { get; }

        IDialogCommand Stop { get; }

        IDialogCommand Close { get; }

        IDialogCommand DownloadLatestVersion { get; }

        IDialogCommand ShowChangeLog { get; }

        IDialogCommand RemindLater { get; }

        IDialogCommand OpenInBrowser { get; }

        IDialogCommand SignIn { get; }
    }
}
