/*
 * Oracle foreign-key settings that add update and delete actions to the base. Clone copies the
 * base through its copy constructor and then copies both actions.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Objects;

namespace SolveLix.Database.Oracle.Objects
{
    [Serializable]
    public sealed class OracleDataObjectRelationSettings : DatabaseDataObjectRelationSettings, IConstraintSettings
    {
        public OracleDataObjectRelationSettings()
        {
        }

        private OracleDataObjectRelationSettings(OracleDataObjectRelationSettings origin)
            : base(origin)
        {
            // The base copy constructor knows nothing of the actions; without these two lines a
            // clone would carry the enum's default value instead.
            UpdateAction = origin.UpdateAction;
            DeleteAction = origin.DeleteAction;
        }

        /// <summary>
        /// Stored under short JSON keys, so renaming the C# property leaves the JSON unchanged, but
        /// changing these names changes what is written and read.
        /// </summary>
        [JsonPropertyName("onUpd")]
        public OracleRelationActionType UpdateAction { get; set; }

        [JsonPropertyName("onDlt")]
        public OracleRelationActionType DeleteAction { get; set; }

        /// <summary>
        /// A relation without a name is named by the server.
        /// </summary>
        [JsonIgnore]
        public bool IsSystemNamed => string.IsNullOrEmpty(Name);

        [JsonIgnore]
        public override DatabasePlatform Platform => OraclePlatformManager.Platform;

        public override DatabaseDataObjectRelationSettings Clone() => new OracleDataObjectRelationSettings(this);
    }
}
