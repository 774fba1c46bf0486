namespace SolveLix.CodeCruiser.Services.Contracts.Configuration
{
    /// <summary>
    /// Folders and files where the designer keeps projects, layouts and the recent list.
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// Base folder of new projects and their default exports.
        /// </summary>
        string ProjectsPath { get; }

        /// <summary>
        /// Folder holding one layout file per solution.
        /// </summary>
        string SolutionLayoutPath { get; }

        /// <summary>
        /// File holding the recent solutions list.
        /// </summary>
        string RecentSolutionsFullPath { get; }

        /// <summary>
        /// True for a pre-release (beta) build of the designer.
        /// </summary>
        bool IsBeta { get; }
    }
}
