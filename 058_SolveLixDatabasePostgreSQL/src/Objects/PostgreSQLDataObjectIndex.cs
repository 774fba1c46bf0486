/*
 * Represents an index over PostgreSQL fields, built either from fields alone or from settings plus
 * fields. IndexId holds a numeric id next to the shared index behaviour.
 */
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.PostgreSQL.Objects;

public sealed class PostgreSQLDataObjectIndex : DatabaseDataObjectIndex<
        PostgreSQLDataObjectIndexSettings,
        PostgreSQLDataObject,
        PostgreSQLField>
{
    public PostgreSQLDataObjectIndex(params PostgreSQLField[] fields)
        : base(fields)
    {
    }

    public PostgreSQLDataObjectIndex(PostgreSQLDataObjectIndexSettings settings, params PostgreSQLField[] fields)
        : base(settings, fields)
    {
    }

    public int IndexId { get; set; }
}
