/*
 * Represents one PostgreSQL column; ColumnId starts at int.MinValue, which is never a real catalog
 * id.
 */
using SolveLix.Database.Objects;

namespace SolveLix.Database.PostgreSQL.Objects;

public sealed class PostgreSQLField(PostgreSQLFieldSettings? settings = null) : 
    DatabaseField<PostgreSQLDataObject, PostgreSQLFieldSettings>(settings)
{
    public int ColumnId { get; set; } = int.MinValue;
}
