/*
 * Oracle schema settings that add no data to the base class; they fix Platform to the Oracle
 * platform and make Clone return an Oracle instance copied through the base copy constructor.
 */
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.Oracle.Objects
{
    public sealed class OracleSchemaSettings : DatabaseSchemaSettings
    {
        #region ctor

        public OracleSchemaSettings()
        {
        }

        private OracleSchemaSettings(OracleSchemaSettings origin)
            : base(origin)
        {
        }

        #endregion

        /// <summary> Connection target platform </summary>
        [JsonIgnore]
        public override DatabasePlatform Platform => OraclePlatformManager.Platform;
        /// <summary>
        /// Cloning keeps the concrete type, so the copy still reports the Oracle platform.
        /// </summary>
        public override IDatabaseSchemaSettings Clone() => new OracleSchemaSettings(this);
    }
}
