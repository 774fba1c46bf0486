using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.MSSQL
{
    /// <summary>
    /// The Microsoft SQL Server database system initialization manager class.
    /// Defines the interface that enables the initialization of the database system. 
    /// </summary>
    public sealed class MSSQLDatabaseSystemInitializationManager
        : IDatabaseSystemInitializationManager
    {
        #region IDatabaseSystemInitializationManager: Functions

        /// <inheritdoc/>
        public void Initialize(IDatabaseObjectSettings settings)
        {
        }

        #endregion IDatabaseSystemInitializationManager: Functions
    }
}
