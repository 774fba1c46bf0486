namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// The application's main window.
    /// </summary>
    public interface IMainWindowService
    {
        /// <summary>
        /// Shows the window for the workspace view model.
        /// </summary>
        void Show(object viewModel);

        void Close();

        /// <summary>
        /// Brings the validation pane forward.
        /// </summary>
        void SelectValidationPane();
    }
}
