/*
 * Holds the database platform name as a plain settable string.
 */
namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject;

internal sealed class ModuleSettings
{
    public string DatabasePlatform { get; set; }
}
