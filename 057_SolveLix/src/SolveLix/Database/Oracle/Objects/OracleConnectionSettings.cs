/*
 * Holds an Oracle connection string and platform settings. Clones copy the string and clone the
 * platform settings. System objects are recognised by schema alone, compared case-insensitively
 * with the tool's schema.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Oracle.Objects
{
    [Serializable]
    public sealed class OracleConnectionSettings : IDatabaseConnectionSettings
    {
        /// <summary>
        /// Schema that holds the tool's own objects.
        /// </summary>
        private const string SystemSchema = "CC_SYSTEM";

        public OracleConnectionSettings()
        {
        }

        private OracleConnectionSettings(OracleConnectionSettings origin)
        {
            ConnectionString = origin.ConnectionString;
            // A null platform setting stays null in the copy; otherwise the copy gets its own
            // cloned instance.
            PlatformSettings = origin.PlatformSettings?.Clone();
        }

        public string ConnectionString { get; set; }

        public IDatabasePlatformSettings PlatformSettings { get; set; }

        /// <summary>
        /// Derived from the platform manager, so it is not stored in JSON.
        /// </summary>
        [JsonIgnore]
        public DatabasePlatform Platform => OraclePlatformManager.Platform;

        [JsonIgnore]
        public string Provider => "Oracle.ManagedDataAccess.Client";

        public IDatabaseConnectionSettings Clone() => new OracleConnectionSettings(this);

        /// <summary>
        /// Every object of the system schema is a system object.
        /// </summary>
        public bool IsSystem(string schemaName, string tableName)
            => string.Equals(schemaName, SystemSchema, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The table part is empty because the whole schema is the namespace.
        /// </summary>
        public (string Schema, string Table) GetSystemNamespace() => (SystemSchema, "");
    }
}
