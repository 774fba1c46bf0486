using SolveLix.Database.PostgreSQL.Types;

namespace SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Field;

/// <summary>
/// What a column holds beyond its type, by kind: default value, identity numbering or computed body.
/// </summary>
public interface IPostgreSQLFieldExtraSettings
{
    PostgreSQLFieldType Type { get; }

    string? GetCodeDefault(NativeTypes type);

    IPostgreSQLFieldExtraSettings Clone();
}
