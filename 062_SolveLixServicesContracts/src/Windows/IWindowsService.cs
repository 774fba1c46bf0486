namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// The desktop's message and dialog service.
    /// </summary>
    public interface IWindowsService
    {
        /// <summary>
        /// Asks a yes/no question; true when the user confirms.
        /// </summary>
        bool ShowConfirm(string message, string caption);
    }
}
