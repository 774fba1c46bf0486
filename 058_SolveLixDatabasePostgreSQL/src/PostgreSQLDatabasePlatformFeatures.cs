using System;
using SolveLix.Database.Contracts;

namespace SolveLix.Database.PostgreSQL {

  /// <summary>
  /// Declares the PostgreSQL capabilities: no DDL preview, but system initialization is handled.
  /// </summary>
  internal class PostgreSQLDatabasePlatformFeatures : IDatabasePlatformFeatures {

    #region Implementation of IDatabasePlatformFeatures

    /// <summary>
    /// [Not implemented] Gets a flag indicating that the platform supports direct DDL generation preview.
    /// </summary>
    public Boolean Preview => false;

    /// <summary>
    /// Gets a flag indicating that the platform supports system initialization objects handling.
    /// </summary>
    public Boolean SystemInitialization => true;

    #endregion

  }

}
