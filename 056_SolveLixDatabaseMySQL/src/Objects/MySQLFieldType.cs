using SolveLix.Database.MySQL.Objects.ExtraSettings.Field;

namespace SolveLix.Database.MySQL.Objects
{
    /// <summary>
    /// MySQL field type.
    /// </summary>
    public enum MySQLFieldType : int
    {
        /// <summary>
        /// None value.
        /// </summary>
        None = 0,
        /// <summary>
        /// Regular field.
        /// </summary>
        Regular = 1,

        /// <summary>
        /// Identity field.
        /// </summary>
        Identity = 2,

        /// <summary>
        /// Computed field.
        /// </summary>
        Computed = 3
    }
}
