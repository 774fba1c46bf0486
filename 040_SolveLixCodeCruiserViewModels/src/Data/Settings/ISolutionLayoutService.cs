using System.Collections.ObjectModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.Settings
{
    /// <summary>
    /// Keeps recent solutions and per-solution layout settings keyed by a hash of the solution file
    /// path, so each solution file gets its own layout.
    /// </summary>
    public interface ISolutionLayoutService
    {
        /// <summary>
        /// Gets the recent solutions.
        /// </summary>
        /// <value>
        /// The recent solutions.
        /// </value>
        ObservableCollection<string> RecentSolutions { get; }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <param name="solutionFileHash">The solution file hash.</param>
        /// <param name="settings">The settings.</param>
        void SaveSettings(string solutionFileHash, SolutionLayoutSettings settings);

        /// <summary>
        /// Loads the settings.
        /// </summary>
        /// <param name="solutionFileHash">The solution file hash.</param>
        /// <returns></returns>
        SolutionLayoutSettings LoadSettings(string solutionFileHash);

        /// <summary>
        /// Adds the recent.
        /// </summary>
        /// <param name="path">The path.</param>
        void AddRecent(string path);
    }
}
