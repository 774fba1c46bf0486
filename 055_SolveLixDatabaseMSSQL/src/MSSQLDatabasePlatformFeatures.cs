using SolveLix.Database.Contracts;

namespace SolveLix.Database.MSSQL
{
    /// <summary>
    /// A database feature definition for the Microsoft SQL Server platform.
    /// </summary>
    internal class MSSQLDatabasePlatformFeatures
        : IDatabasePlatformFeatures
    {
        #region IDatabasePlatformFeatures: Properties

        /// <inheritdoc/>
        public bool Preview => true;

        /// <inheritdoc/>
        public bool SystemInitialization => true;

        #endregion IDatabasePlatformFeatures: Properties
    }
}
