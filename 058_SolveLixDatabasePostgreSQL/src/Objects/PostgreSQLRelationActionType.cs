namespace SolveLix.Database.PostgreSQL.Objects;

/// <summary>
/// Referential action of a foreign key on update or delete.
/// </summary>
public enum PostgreSQLRelationActionType : byte
{
    NoAction = 0,
    Cascade = 1,
    SetNull = 2,
    SetDefault = 3,
    Restrict = 4
}
