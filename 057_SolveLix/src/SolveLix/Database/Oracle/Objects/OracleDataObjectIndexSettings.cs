/*
 * Oracle index settings that add no stored data to the base. The copy constructor passes
 * everything to the base, and Clone keeps the Oracle class, so Platform stays Oracle on copies.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.Oracle.Objects
{
    [Serializable]
    public sealed class OracleDataObjectIndexSettings : DatabaseDataObjectIndexSettings, IConstraintSettings
    {
        public OracleDataObjectIndexSettings()
        {
        }

        private OracleDataObjectIndexSettings(OracleDataObjectIndexSettings origin)
            : base(origin)
        {
        }

        /// <summary>
        /// An index without a name is named by the server.
        /// </summary>
        [JsonIgnore]
        public bool IsSystemNamed => string.IsNullOrEmpty(Name);

        /// <summary>
        /// Fixed for every instance, so it is left out of JSON.
        /// </summary>
        [JsonIgnore]
        public override DatabasePlatform Platform => OraclePlatformManager.Platform;

        /// <summary>
        /// Goes through the private copy constructor, which copies only what the base holds.
        /// </summary>
        public override IDatabaseDataObjectIndexSettings Clone() => new OracleDataObjectIndexSettings(this);
    }
}
