using SolveLix.Services.Contracts.Windows;

namespace SolveLix.Common
{
    /// <summary>
    /// Asks the user to confirm a step, e.g. while a project file is read.
    /// </summary>
    public interface IConfirmationService
    {
        bool Confirm(string message, string caption);
    }

    /// <summary>
    /// Asks through the desktop's yes/no dialog.
    /// </summary>
    internal sealed class ConfirmationService(IWindowsService windowsService) : IConfirmationService
    {
        public bool Confirm(string message, string caption) => windowsService.ShowConfirm(message, caption);
    }
}
