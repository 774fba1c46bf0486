/*
 * Builds the filter that decides which object rows the loader keeps. Create reads the MySQL
 * platform settings from the connection settings. For the single-database translation it takes the
 * database name from the connection string, so only objects in that schema pass. Filters are
 * applied only to object records, and each one is a simple predicate over DataObjectRecord.
 */
namespace SolveLix.Database.MySQL
{
    using System;

    using Contracts.Objects;

    using MySql.Data.MySqlClient;

    using Objects;

    /// <summary>
    /// The only way to obtain a filter here, since the filter classes themselves are private.
    /// </summary>
    public static class MySQLDatabaseLoadFilter
    {
        /// <summary>
        /// Only the SingleDatabase schema translation is handled; any other value ends in
        /// NotSupportedException. Requires MySQL platform settings on the connection.
        /// </summary>
        public static IMySQLDatabaseLoadFilter Create(IDatabaseConnectionSettings connectionSettings)
        {
            if (connectionSettings == null)
            {
                throw new ArgumentNullException(nameof(connectionSettings));
            }

            // A missing PlatformSettings and one of a non-MySQL type both yield null here, and
            // both end in ArgumentNullException.
            var platformSettings = connectionSettings.PlatformSettings as MySQLPlatformSettings;
            if (platformSettings == null)
            {
                throw new ArgumentNullException(nameof(platformSettings));
            }

            switch (platformSettings.SchemaTranslation)
            {
                case CatalogSchemaTranslation.SingleDatabase:
                {
                    // Example: with Database=shop in the connection string, only records whose
                    // SchemaName is exactly shop pass.
                    var builder = new MySqlConnectionStringBuilder(connectionSettings.ConnectionString);
                    return new SingleDatabase(builder.Database);
                }
            }

            // Reached for every translation other than SingleDatabase, because that case alone
            // returns.
            throw new NotSupportedException($"Not supported schema translation: {platformSettings.SchemaTranslation}");
        }
        
        #region Regular

        private class Regular : IMySQLDatabaseLoadFilter
        {
            private readonly string _serviceTablesSchema;

            public Regular(string serviceTablesSchema)
            {
                _serviceTablesSchema = serviceTablesSchema;
            }

            public bool Apply(DataObjectRecord record)
            {
                return true;
            }
        }
        
        #endregion

        #region SingleDatabase

        private class SingleDatabase : IMySQLDatabaseLoadFilter
        {
            private readonly string _schema;

            public SingleDatabase(string schema)
            {
                _schema = schema;
            }

            public bool Apply(DataObjectRecord record)
            {
                // Uses ordinal, case-sensitive equality, so "Shop" does not match a schema named
                // "shop".
                return record.SchemaName == _schema;
            }
        }
        
        #endregion
    }
}
