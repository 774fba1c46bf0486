namespace SolveLix.CodeCruiser.Services.Contracts.Environment
{
    /// <summary>
    /// Paths of the running application and of the current user's data.
    /// </summary>
    public interface IEnvironmentService
    {
        /// <summary>
        /// Application base path.
        /// </summary>
        string ApplicationPath { get; }

        /// <summary>
        /// Folder the export modules are loaded from.
        /// </summary>
        string ModulesPath { get; }

        /// <summary>
        /// Export modules settings folder under user data.
        /// </summary>
        string ModuleSettingsPath { get; }

        /// <summary>
        /// Tools folder under the application base path.
        /// </summary>
        string ToolsDir { get; }

        /// <summary>
        /// Application "My Documents" folder.
        /// </summary>
        string MyDocumentsPath { get; }

        /// <summary>
        /// User roaming data folder.
        /// </summary>
        string UserApplicationDataPath { get; }

        /// <summary>
        /// User local data folder.
        /// </summary>
        string UserLocalSettingsApplicationDataPath { get; }

        /// <summary>
        /// Full path to the per user appsettings.json.
        /// </summary>
        string UserAppsettingsFilePath { get; }
    }
}
