namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// The folder where the assistant creates new projects.
    /// </summary>
    public interface IAiChatProjectLocationService
    {
        /// <summary>
        /// The folder the user chose, or null when the default is in use.
        /// </summary>
        string SelectedProjectRoot { get; }

        /// <summary>
        /// The chosen folder, else the default one; created when missing.
        /// </summary>
        string GetEffectiveProjectRoot();

        /// <summary>
        /// Full path of the ".project" folder for projectName under the effective root; null for a
        /// blank name.
        /// </summary>
        string ResolveProjectPath(string projectName);

        /// <summary>
        /// Chooses the folder and stores the choice in the user settings; a blank value returns to
        /// the default.
        /// </summary>
        void SetSelectedProjectRoot(string folderPath);

        bool TryEnsureWritableRoot(out string errorMessage);
    }
}
