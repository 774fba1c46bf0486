using System.Windows;

namespace SolveLix.Windows.Dialogs;

/// <summary>
/// The window that owns dialogs when no other window of the application is active.
/// </summary>
public interface IDialogOwnerService
{
    Window DialogOwner { get; }
}
