/*
 * Represents a relation between PostgreSQL data objects and adds an integer Id.
 */
using SolveLix.Database.Objects;

namespace SolveLix.Database.PostgreSQL.Objects;

public sealed class PostgreSQLDataObjectRelation(
    PostgreSQLDataObjectRelationSettings? settings = null
) : DatabaseDataObjectRelation<
    PostgreSQLDataObjectRelationSettings,
    PostgreSQLDataObject,
    PostgreSQLField>(settings)
{
    public int Id { get; set; }
}
