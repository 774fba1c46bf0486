/*
 * Describes one SQL Server column: its SQL type kept as a descriptor index, the length, precision
 * and scale that type allows, and a kind with matching extra settings. Changing the type index
 * resets those sizes and may drop Identity, while changing the kind replaces the extra settings
 * with fresh defaults. The type descriptor is looked up lazily and cached until the index changes.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Helper;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Field;
using SolveLix.Database.MSSQL.Serialization;
using SolveLix.Database.MSSQL.Types;
using SolveLix.Database.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.MSSQL.Objects
{
    [Serializable]
    public sealed class MSSQLFieldSettings : DatabaseFieldSettings
    {
        private MSSQLFieldType _type;
        private IMSSQLFieldExtraSettings _extraSettings;
        private int? _length;
        private byte? _precision;
        private byte? _scale;

        /// <summary>
        /// Caches the lookup of _sqlType; SqlTypeIndex clears it on change, and it is excluded from
        /// [Serializable] serialization, so Descriptor rebuilds it on first use.
        /// </summary>
        [NonSerialized] private SystemTypeDescriptor _descriptor;

        public MSSQLFieldSettings()
            : this(MSSQLFieldType.Regular)
        {
        }

        /// <summary>
        /// Assigned directly, so this starting index does not get the length, precision and scale
        /// defaults that the SqlTypeIndex setter applies.
        /// </summary>
        private short _sqlType = 56;

        public MSSQLFieldSettings(MSSQLFieldType type)
        {
            Type = type;
        }
        /// <summary>
        /// Clones the extra settings so the copy can change without touching the origin; the
        /// descriptor cache starts empty.
        /// </summary>
        private MSSQLFieldSettings(MSSQLFieldSettings origin)
            : base(origin)
        {
            _type = origin._type;
            _sqlType = origin._sqlType;
            _length = origin._length;
            _precision = origin._precision;
            _scale = origin._scale;
            _extraSettings = origin._extraSettings.Clone();
        }

        [MSSQLFieldSqlTypeJsonConverter]
        public string SqlType
        {
            get => Descriptor.ScriptName;
            // Lowercases the name before the lookup, then goes through SqlTypeIndex so the usual
            // resets on a type change apply.
            set => SqlTypeIndex = SQLServerHelper.Types.Descriptors.GetDescriptor(value.ToLowerInvariant()).Id;
        }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public override int? Length
        {
            get => _length;
            set => _length = value;
        }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public byte? Precision
        {
            get => _precision;
            set => _precision = value;
        }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public byte? Scale
        {
            get => _scale;
            set => _scale = value;
        }

        [JsonPropertyName("settings")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [MSSQLFieldExtraSettingsJsonConverter]
        [JsonInclude]
        internal IMSSQLFieldExtraSettings ExtraSettingsForSerialization
        {
            // A regular field with no default value is written as null, which WhenWritingNull
            // drops from the JSON.
            get => _extraSettings is MSSQLFieldRegularExtraSettings regular && string.IsNullOrEmpty(regular.DefaultValue) ? null : _extraSettings;
            set
            {
                // A null read back becomes a regular setting, and _type is taken from the settings
                // directly, which skips the Identity check and the reset done by the Type setter.
                _extraSettings = value ?? new MSSQLFieldRegularExtraSettings();
                _type = _extraSettings.Type;
            }
        }

        [JsonIgnore]
        public short SqlTypeIndex
        {
            get => _sqlType;
            set
            {
                if (_sqlType == value) return;
                // The cache has to be cleared before the lines below read Descriptor, or they
                // would see the old type.
                _descriptor = null;
                _sqlType = value;
                // Existing values survive a change between types that allow them; otherwise
                // defaults apply, for example moving to a type with a length from one without sets
                // Length to 50, and moving to a type without precision sets Precision to null.
                Length = Descriptor.HasLength ? (Length ?? 50) : new int?();
                Precision = Descriptor.HasPrecision ? (Precision ?? 18) : new byte?();
                Scale = Descriptor.HasScale ? (Scale ?? 04) : new byte?();
                // Falling back to Regular also replaces the identity seed and increment with fresh
                // regular settings.
                if (Type == MSSQLFieldType.Identity && !Descriptor.IdentityAvaliable)
                    Type = MSSQLFieldType.Regular;
            }
        }

        [JsonIgnore]
        public IMSSQLFieldExtraSettings ExtraSettings
        {
            get => _extraSettings;
            set
            {
                // Null gives fresh default settings for the current kind instead of clearing them.
                if (value == null)
                {
                    CreateExtraSettings();
                    return;
                }
                // Settings of another kind are refused, so they cannot be attached through this
                // setter.
                if (value.Type != Type) throw new ArgumentOutOfRangeException(nameof(value), "Type of extra settings and object are different");
                _extraSettings = value;
            }
        }


        [JsonIgnore]
        public override DatabasePlatform Platform => MSSQLPlatformManager.Platform;

        [JsonIgnore]
        public MSSQLFieldType Type
        {
            get => _type;
            set
            {
                if (_type == value) return;
                // Identity is accepted only when the current SQL type allows it, so SqlTypeIndex
                // has to be set before Type.
                if (value == MSSQLFieldType.Identity && !Descriptor.IdentityAvaliable)
                    throw new ArgumentOutOfRangeException(nameof(value), "Change SqlType to Identity supportable first");
                _type = value;
                // Any change of kind discards the previous extra settings; going from Identity to
                // Regular loses the seed and increment.
                CreateExtraSettings();
            }
        }


        [JsonIgnore]
        public override bool HasLength => Length != null;

        [JsonIgnore]
        public override bool Identity => Type == MSSQLFieldType.Identity;

        [JsonIgnore]
        public SystemTypeDescriptor Descriptor => _descriptor ?? (_descriptor = SQLServerHelper.Types.Descriptors.GetDescriptor(_sqlType));

        [JsonIgnore]
        public bool IsUnicode => Descriptor.IsUnicode;


        /// <summary>
        /// Maps each data type of the descriptor to a CLR type handle, passing the field's Nullable
        /// flag.
        /// </summary>
        public override DataTypeHandle[] GetDataTypes() => Descriptor.DataTypes.Select(dt => dt.GetClrType().GetHandle(false, Nullable)).ToArray();

        public override string GetCodeDefault()
        {
            // Regular settings convert their default value, while identity and computed settings
            // return null.
            return ExtraSettings.GetCodeDefault(Descriptor.BaseType);
        }
        public override IDatabaseFieldSettings Clone() => new MSSQLFieldSettings(this);

        public override IDbObject GetDbObject(IDatabaseDataObjectSettings parent)
        {
            var obj = parent.GetDbObject();

            // Combines the parent object's schema and object names with this field's Name.
            return new DbObject(obj.SchemaName, obj.ObjectName, Name);
        }


        private void CreateExtraSettings()
        {
            IMSSQLFieldExtraSettings settings;
            // None and unknown kinds throw.
            switch (Type)
            {
                case MSSQLFieldType.Regular:
                    settings = new MSSQLFieldRegularExtraSettings();
                    break;
                case MSSQLFieldType.Identity:
                    settings = new MSSQLFieldIdentityExtraSettings();
                    break;
                case MSSQLFieldType.Computed:
                    settings = new MSSQLFieldComputedExtraSettings();
                    break;
                case MSSQLFieldType.None:
                    throw new ArgumentOutOfRangeException();
                default:
                    throw new ArgumentOutOfRangeException();
            }

            _extraSettings = settings;
        }

        public override string ToString()
        {
            return $"{Name} {GetDataTypes().FirstOrDefault().GetClrDataType().GetDataTypeDescriptor(false, false).DisplayName}";
        }
    }
}
