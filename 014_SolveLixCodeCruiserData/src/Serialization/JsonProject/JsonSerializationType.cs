namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject;

/// <summary>
/// File format of the project files: lower-case names are written as they are.
/// </summary>
public enum JsonSerializationType
{
    json = 0,
    yaml
}
