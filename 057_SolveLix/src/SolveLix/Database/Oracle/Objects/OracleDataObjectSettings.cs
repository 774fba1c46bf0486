/*
 * Oracle table or view settings whose kind lives only in the extra-settings instance. Type reads
 * the kind from that instance, and setting Type swaps in a fresh instance of the matching class.
 * JSON writes the extra settings under "settings" only for views, because table settings are
 * turned into null and skipped. The converter picks the class back from their "type". Clone copies
 * the base, the schema and a clone of the extra settings.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;
using SolveLix.Database.Oracle.Objects.ExtraSettings.Object;
using SolveLix.Database.Oracle.Serialization;

namespace SolveLix.Database.Oracle.Objects
{
    [Serializable]
    public sealed class OracleDataObjectSettings : DatabaseDataObjectSettings
    {
        /// <summary>
        /// Must not be null once the object is constructed, because Type, AllowRelations and
        /// ToString read its Type.
        /// </summary>
        private IOracleDataObjectExtraSettings _extraSettings;

        public OracleDataObjectSettings()
            : this(OracleDataObjectType.Table)
        {
        }

        public OracleDataObjectSettings(OracleDataObjectType type)
        {
            // The field is still null here, so the setter's guard falls through and creates the
            // settings.
            Type = type;
        }

        private OracleDataObjectSettings(OracleDataObjectSettings origin)
            : base(origin)
        {
            Schema = origin.Schema;
            // Cloned so that the copy and the origin don't share one extra-settings instance.
            _extraSettings = origin._extraSettings.Clone();
        }

        /// <summary>
        /// Owner (schema) of the object.
        /// </summary>
        [JsonPropertyOrder(-2)]
        public string Schema { get; set; }

        /// <summary>
        /// Table settings carry no data and are not written.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("settings")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [OracleDataObjectExtraSettingsJsonConverter]
        internal IOracleDataObjectExtraSettings ExtraSettingsForSerialization
        {
            get => _extraSettings is OracleDataObjectTableExtraSettings ? null : _extraSettings;
            // A JSON null becomes table settings. When the key is missing, the setter isn't called
            // and the table settings from the default constructor remain.
            set => _extraSettings = value ?? new OracleDataObjectTableExtraSettings();
        }

        [JsonIgnore]
        public IOracleDataObjectExtraSettings ExtraSettings
        {
            get => _extraSettings;
            set => _extraSettings = value;
        }

        /// <summary>
        /// Changing the type replaces the extra settings.
        /// </summary>
        [JsonIgnore]
        public OracleDataObjectType Type
        {
            get => _extraSettings.Type;
            set
            {
                // Setting the same kind keeps the current instance and its data. The
                // null-conditional covers the first call, made from the constructor.
                if (_extraSettings?.Type == value) return;

                // Any other value, None included, throws.
                _extraSettings = value switch
                {
                    OracleDataObjectType.Table => new OracleDataObjectTableExtraSettings(),
                    OracleDataObjectType.View => new OracleDataObjectViewExtraSettings(),
                    _ => throw new ArgumentOutOfRangeException(nameof(value))
                };
            }
        }

        [JsonIgnore]
        public override DatabasePlatform Platform => OraclePlatformManager.Platform;

        [JsonIgnore]
        public override bool AllowRelations => Type == OracleDataObjectType.Table;

        /// <summary>
        /// Schema and name, e.g. "SHOP.ORDERS".
        /// </summary>
        [JsonIgnore]
        public string FullName => Schema + "." + Name;

        public override IDatabaseFieldSettings CreateField() => new OracleFieldSettings();

        public override IDatabaseDataObjectIndexSettings CreateIndex() => new OracleDataObjectIndexSettings();

        public override IDatabaseDataObjectRelationSettings CreateRelation() => new OracleDataObjectRelationSettings();

        public override IDbObject GetDbObject() => new DbObject(Schema, Name);

        public override IDatabaseDataObjectSettings Clone() => new OracleDataObjectSettings(this);

        public override string ToString() => $"{Type} {FullName}";
    }
}
