/*
 * Kinds of data object; the converter rejects None, the default.
 */
namespace SolveLix.Database.PostgreSQL.Objects;

public enum PostgreSQLDataObjectType
{
    None = 0,
    Table = 1,
    View = 2
}
