namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// The desktop's message and dialog service.
    /// </summary>
    public interface IWindowsService
    {
        /// <summary>
        /// Shows a dialog for the given content view model and returns the result of the command
        /// that closed it.
        /// </summary>
        DialogResult ShowDialog(object viewModel);

        /// <summary>
        /// Asks a yes/no question; true when the user confirms.
        /// </summary>
        bool ShowConfirm(string message, string caption);

        void ShowMessage(string message, string caption);

        void ShowWarning(string message, string caption);

        void ShowError(string message, string caption = null);
    }
}
