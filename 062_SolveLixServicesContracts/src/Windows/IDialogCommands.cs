/*
 * Exposes one dialog command per standard button, each an IDialogCommand that closes the dialog
 * with its Result.
 */
namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// The standard dialog buttons.
    /// </summary>
    public interface IDialogCommands
    {
        IDialogCommand Ok { get; }

        IDialogCommand Cancel { get; }

        IDialogCommand Apply { get; }

        IDialogCommand Yes { get; }

        IDialogCommand No { get; }
    }
}
