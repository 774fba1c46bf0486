/*
 * Exposes three read-only paths: the application path, the app data directory and the My Documents
 * directory.
 */
namespace BusinessFramework.Client.Contracts.Services
{
    public interface IEnvironmentService
    {
        string ApplicationPath { get; }

        string AppDataDirectory { get; }

        string MyDocumentsDirectory { get; }
    }
}
