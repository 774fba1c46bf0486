/*
 * Schema settings for the MSSQL platform: Platform reports the MSSQL platform and is left out of
 * JSON, and Clone builds a copy through the base copy constructor.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;
using System.Text.Json.Serialization;

namespace SolveLix.Database.MSSQL.Objects
{
    public sealed class MSSQLSchemaSettings : DatabaseSchemaSettings
    {
        public MSSQLSchemaSettings()
        {
        }

        private MSSQLSchemaSettings(MSSQLSchemaSettings origin)
            : base(origin)
        {
        }

        [JsonIgnore]
        public override DatabasePlatform Platform => MSSQLPlatformManager.Platform;

        public override IDatabaseSchemaSettings Clone() => new MSSQLSchemaSettings(this);
    }
}
