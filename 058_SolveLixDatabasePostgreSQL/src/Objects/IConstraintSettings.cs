namespace SolveLix.Database.PostgreSQL.Objects;

/// <summary>
/// Settings shared by named constraints such as indexes and relations.
/// </summary>
public interface IConstraintSettings
{
    /// <summary>
    /// True when the database chooses the name.
    /// </summary>
    bool IsSystemNamed { get; }

    string Name { get; }
}
