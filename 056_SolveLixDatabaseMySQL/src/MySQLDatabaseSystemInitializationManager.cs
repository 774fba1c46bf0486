/*
 * Adjusts the schema and name of MySQL data object settings before system objects are created. The
 * connection's platform settings choose the layout. Only the single-database translation is
 * handled: it puts every system object in the connection's own database under a "sys_" name
 * prefix.
 */
using System;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL.Objects;
using MySql.Data.MySqlClient;

namespace SolveLix.Database.MySQL;

public sealed class MySQLDatabaseSystemInitializationManager : IDatabaseSystemInitializationManager
{
    private readonly MySQLPlatformSettings _platformSettings;
    private readonly MySqlConnectionStringBuilder _builder;

    public MySQLDatabaseSystemInitializationManager(IDatabaseConnectionSettings connection)
    {
        if (connection == null)
            throw new ArgumentNullException(nameof(connection));

        // Settings of any other platform type are rejected here, so Initialize can rely on
        // _platformSettings being MySQL-specific.
        _platformSettings = connection.PlatformSettings as MySQLPlatformSettings ?? throw new ArgumentException(nameof(connection));
        _builder = new MySqlConnectionStringBuilder(connection.ConnectionString);
    }

    public void Initialize(IDatabaseObjectSettings settings)
    {
        if (settings is not MySQLDataObjectSettings mySQLDataObjectSettings)
            return;

        // Any existing prefix is stripped first, so the result is stable: "sys_users" and "users"
        // both end as "sys_users", never "sys_sys_users".
        mySQLDataObjectSettings.Name = System.Text.RegularExpressions.Regex.Replace(mySQLDataObjectSettings.Name, "^sys_", string.Empty);

        if (_platformSettings.SchemaTranslation == CatalogSchemaTranslation.SingleDatabase)
        {
            mySQLDataObjectSettings.Schema = _builder.Database;
            mySQLDataObjectSettings.Name = $"sys_{mySQLDataObjectSettings.Name}";
        }
        else
        {
            throw new NotSupportedException($"Not supported schema translation: {_platformSettings.SchemaTranslation}");
        }
    }
}
