using SolveLix.Database.Objects;

namespace SolveLix.Database.MySQL
{
    /// <summary>
    /// Contains all MySQL defaults.
    /// </summary>
    public static class MySQLDefaults
    {
        #region Fields

        /// <summary>
        /// Prefix which all system database objects using.
        /// </summary>
        public const string SystemPrefix = "sys_";

        /// <summary>
        /// Files table name.
        /// </summary>
        public const string FilesTable = "files";

        #endregion
    }
}
