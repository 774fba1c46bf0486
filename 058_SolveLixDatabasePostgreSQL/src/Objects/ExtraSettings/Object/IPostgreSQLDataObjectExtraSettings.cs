namespace SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Object;

/// <summary>
/// What a data object holds beyond its name, by kind: nothing for a table, the body for a view.
/// </summary>
public interface IPostgreSQLDataObjectExtraSettings
{
    PostgreSQLDataObjectType Type { get; }

    IPostgreSQLDataObjectExtraSettings Clone();
}
