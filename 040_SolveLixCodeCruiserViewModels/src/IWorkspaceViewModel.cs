namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// Workspace based View Models has a this base interface to connect with solution load process.
    /// </summary>
    public interface IWorkspaceViewModel
    {
        /// <summary>
        /// Load settings for the current implementation of the View Model
        /// </summary>
        void LoadSettings();
    }
}
