/*
 * Foreign-key settings for MSSQL. They add update and delete actions to the base relation
 * settings, fix the platform, and clone by copying both actions.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Objects;

namespace SolveLix.Database.MSSQL.Objects
{
    [Serializable]
    public sealed class MSSQLDataObjectRelationSettings : DatabaseDataObjectRelationSettings
    {
        public MSSQLDataObjectRelationSettings()
        {
        }

        private MSSQLDataObjectRelationSettings(MSSQLDataObjectRelationSettings origin)
            : base(origin)
        {
            UpdateAction = origin.UpdateAction;
            DeleteAction = origin.DeleteAction;
        }

        /// <summary>
        /// Stored under the short JSON names "onUpd" and "onDlt", so files must use these names.
        /// </summary>
        [JsonPropertyName("onUpd")]
        public MSSQLRelationActionType UpdateAction { get; set; }

        [JsonPropertyName("onDlt")]
        public MSSQLRelationActionType DeleteAction { get; set; }

        /// <summary>
        /// A relation without a name is named by the server.
        /// </summary>
        [JsonIgnore]
        public bool IsSystemNamed => string.IsNullOrEmpty(Name);

        [JsonIgnore]
        public override DatabasePlatform Platform => MSSQLPlatformManager.Platform;

        /// <summary>
        /// Returns a new instance, so changing the copy's actions leaves the origin unchanged.
        /// </summary>
        public override DatabaseDataObjectRelationSettings Clone() => new MSSQLDataObjectRelationSettings(this);
    }
}
