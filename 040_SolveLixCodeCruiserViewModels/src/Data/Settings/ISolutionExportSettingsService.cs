using SolveLix.CodeCruiser.Data.Contracts.Solution;

namespace SolveLix.CodeCruiser.ViewModels.Data.Settings
{
    /// <summary>
    /// Stores export settings either at the default location or at an explicit file path;
    /// LoadSettings reads from the default location.
    /// </summary>
    public interface ISolutionExportSettingsService
    {
        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        void SaveSettings(SolutionExportSettings settings);

        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="settings">The settings.</param>
        void SaveSettings(string filePath, SolutionExportSettings settings);

        /// <summary>
        /// Loads the settings.
        /// </summary>
        /// <returns></returns>
        SolutionExportSettings LoadSettings();
    }
}
