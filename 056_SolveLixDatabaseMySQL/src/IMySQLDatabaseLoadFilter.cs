using SolveLix.Database.MySQL.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.MySQL
{
    /// <summary>
    /// Database load filter.
    /// </summary>
    public interface IMySQLDatabaseLoadFilter
    {
        /// <summary>
        /// Apply database load filter.
        /// </summary>
        bool Apply(DataObjectRecord record);
    }
}
