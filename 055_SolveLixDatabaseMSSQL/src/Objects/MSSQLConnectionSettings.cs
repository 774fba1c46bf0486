/*
 * Connection settings for SQL Server. They hold the connection string and platform settings, fix
 * the platform and provider, and mark objects of the tool's own schema as system objects; that
 * schema is matched case-insensitively.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.MSSQL.Objects
{
    [Serializable]
    public sealed class MSSQLConnectionSettings : IDatabaseConnectionSettings
    {
        /// <summary>
        /// Schema that holds the tool's own objects.
        /// </summary>
        private const string SystemSchema = "cc_system";

        public MSSQLConnectionSettings()
        {
        }

        private MSSQLConnectionSettings(MSSQLConnectionSettings origin)
        {
            ConnectionString = origin.ConnectionString;
            // Null platform settings stay null in the copy.
            PlatformSettings = origin.PlatformSettings?.Clone();
        }

        public string ConnectionString { get; set; }

        public IDatabasePlatformSettings PlatformSettings { get; set; }

        [JsonIgnore]
        public DatabasePlatform Platform => MSSQLPlatformManager.Platform;

        /// <summary>
        /// The ADO.NET provider invariant name.
        /// </summary>
        [JsonIgnore]
        public string Provider => "System.Data.SqlClient";

        public IDatabaseConnectionSettings Clone() => new MSSQLConnectionSettings(this);

        /// <summary>
        /// Every object of the system schema is a system object.
        /// </summary>
        public bool IsSystem(string schemaName, string tableName)
            => string.Equals(schemaName, SystemSchema, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The table part is empty, so the system namespace is the schema alone.
        /// </summary>
        public (string Schema, string Table) GetSystemNamespace() => (SystemSchema, "");
    }
}
