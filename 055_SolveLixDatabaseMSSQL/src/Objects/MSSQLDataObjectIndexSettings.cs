/*
 * Index settings for the MSSQL platform: they fix the platform, clone through the base copy
 * constructor and treat a missing name as server-named.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.MSSQL.Objects
{
    [Serializable]
    public sealed class MSSQLDataObjectIndexSettings : DatabaseDataObjectIndexSettings
    {
        public MSSQLDataObjectIndexSettings()
        {
        }

        /// <summary>
        /// No state is added at this level, so copying is left to the base constructor.
        /// </summary>
        private MSSQLDataObjectIndexSettings(MSSQLDataObjectIndexSettings origin)
            : base(origin)
        {
        }

        /// <summary>
        /// An index without a name is named by the server.
        /// </summary>
        [JsonIgnore]
        public bool IsSystemNamed => string.IsNullOrEmpty(Name);

        [JsonIgnore]
        public override DatabasePlatform Platform => MSSQLPlatformManager.Platform;

        public override IDatabaseDataObjectIndexSettings Clone() => new MSSQLDataObjectIndexSettings(this);
    }
}
