/*
 * Satisfies the system-initialization contract with a no-op: Initialize accepts the settings and
 * changes nothing.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.PostgreSQL {

  public sealed class PostgreSQLDatabaseSystemInitializationManager : IDatabaseSystemInitializationManager {

    #region Implementation of IDatabaseSystemInitializationManager

    /// <inheritdoc />
    public void Initialize(IDatabaseObjectSettings settings) { }

    #endregion

  }

}
