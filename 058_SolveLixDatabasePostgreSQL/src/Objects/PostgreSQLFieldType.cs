/*
 * Kinds of column; the field converter rejects None, the default.
 */
namespace SolveLix.Database.PostgreSQL.Objects;

public enum PostgreSQLFieldType
{
    None = 0,
    Regular = 1,
    Identity = 2,
    Computed = 3
}
