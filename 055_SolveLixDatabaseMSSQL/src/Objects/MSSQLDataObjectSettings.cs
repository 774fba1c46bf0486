/*
 * Settings of an MSSQL table or view: schema, name and a type-specific extra settings object from
 * which Type is read. Setting Type swaps in fresh extra settings of the matching class. JSON
 * stores the extra settings but leaves them out for tables, and reading them back restores the
 * matching class. These settings also create the settings for the object's fields, indexes and
 * relations.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Object;
using SolveLix.Database.MSSQL.Serialization;

namespace SolveLix.Database.MSSQL.Objects
{
    [Serializable]
    public sealed class MSSQLDataObjectSettings : DatabaseDataObjectSettings
    {
        /// <summary>
        /// Every constructor sets it, either through Type or by cloning the origin's.
        /// </summary>
        private IMSSQLDataObjectExtraSettings _extraSettings;

        /// <summary>
        /// Parameterless construction, which JSON reading uses, starts as a table.
        /// </summary>
        public MSSQLDataObjectSettings()
            : this(MSSQLDataObjectType.Table)
        {
        }

        public MSSQLDataObjectSettings(MSSQLDataObjectType type)
        {
            Type = type;
        }

        private MSSQLDataObjectSettings(MSSQLDataObjectSettings origin)
            : base(origin)
        {
            Schema = origin.Schema;
            // Extra settings are copied through their own Clone.
            _extraSettings = origin._extraSettings.Clone();
        }

        /// <summary>
        /// Schema of the object.
        /// </summary>
        [JsonPropertyOrder(-2)]
        public string Schema { get; set; } = "dbo";

        /// <summary>
        /// Table settings carry no data and are not written.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("settings")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [MSSQLDataObjectExtraSettingsJsonConverter]
        internal IMSSQLDataObjectExtraSettings ExtraSettingsForSerialization
        {
            // Returning null for tables, together with WhenWritingNull, leaves them out of the
            // JSON; when the property is absent on reading, the table settings set by the
            // parameterless constructor remain.
            get => _extraSettings is MSSQLDataObjectTableExtraSettings ? null : _extraSettings;
            // A null read back also becomes table settings.
            set => _extraSettings = value ?? new MSSQLDataObjectTableExtraSettings();
        }

        /// <summary>
        /// Not serialized itself; JSON goes through ExtraSettingsForSerialization.
        /// </summary>
        [JsonIgnore]
        public IMSSQLDataObjectExtraSettings ExtraSettings
        {
            get => _extraSettings;
            set => _extraSettings = value;
        }

        /// <summary>
        /// Changing the type replaces the extra settings.
        /// </summary>
        [JsonIgnore]
        public MSSQLDataObjectType Type
        {
            get => _extraSettings.Type;
            set
            {
                // Setting the current type again keeps the existing extra settings and their data,
                // such as a view's body.
                if (_extraSettings?.Type == value) return;

                // None and any other value throw, so after a set Type is either Table or View.
                _extraSettings = value switch
                {
                    MSSQLDataObjectType.Table => new MSSQLDataObjectTableExtraSettings(),
                    MSSQLDataObjectType.View => new MSSQLDataObjectViewExtraSettings(),
                    _ => throw new ArgumentOutOfRangeException(nameof(value))
                };
            }
        }

        [JsonIgnore]
        public override DatabasePlatform Platform => MSSQLPlatformManager.Platform;

        /// <summary>
        /// Only tables allow relations.
        /// </summary>
        [JsonIgnore]
        public override bool AllowRelations => Type == MSSQLDataObjectType.Table;

        /// <summary>
        /// Schema and name, e.g. "dbo.Orders".
        /// </summary>
        [JsonIgnore]
        public string FullName => Schema + "." + Name;

        public override IDatabaseFieldSettings CreateField() => new MSSQLFieldSettings();

        public override IDatabaseDataObjectIndexSettings CreateIndex() => new MSSQLDataObjectIndexSettings();

        public override IDatabaseDataObjectRelationSettings CreateRelation() => new MSSQLDataObjectRelationSettings();

        public override IDbObject GetDbObject() => new DbObject(Schema, Name);

        public override IDatabaseDataObjectSettings Clone() => new MSSQLDataObjectSettings(this);

        /// <summary>
        /// For example "Table dbo.Orders".
        /// </summary>
        public override string ToString() => $"{Type} {FullName}";
    }
}
