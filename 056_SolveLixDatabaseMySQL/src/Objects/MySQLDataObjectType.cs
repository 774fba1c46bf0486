/*
 * Enumerates MySQL data object kinds: None (0) marks no kind, and the two real kinds are Table and
 * View.
 */
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;
using SolveLix.Database.MySQL.Objects.ExtraSettings.Object;

namespace SolveLix.Database.MySQL.Objects
{
    /// <summary>
    /// MySQL database object type.
    /// </summary>
    public enum MySQLDataObjectType : int
    {
        None = 0,

        Table = 1,

        View = 2
    }
}
