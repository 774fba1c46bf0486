/*
 * Describes one Oracle column: its SQL type, size facets and a kind (regular, identity or
 * computed) whose extra data lives in a matching extra-settings object. SqlType, Type and
 * ExtraSettings keep these consistent. Setting SqlType re-resolves a cached type descriptor,
 * stores the canonical name, fills or clears the size facets and drops Identity when the new type
 * cannot hold it. Setting Type replaces the extra settings with a fresh object of the new kind. In
 * JSON the kind is carried only by the extra settings, and reading them back restores the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Helper;
using SolveLix.Database.Oracle.Objects.ExtraSettings.Field;
using SolveLix.Database.Oracle.Serialization;
using SolveLix.Database.Oracle.Types;
using SolveLix.Database.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.Oracle.Objects
{
    [Serializable]
    public sealed class OracleFieldSettings : DatabaseFieldSettings
    {
        #region Fields

        private OracleFieldType _type;
        private IOracleFieldExtraSettings _extraSettings;

        private int? _length;
        private byte? _precision;
        private sbyte? _scale;

        /// <summary>
        /// A cache derived from _sqlType and never serialized; SqlType clears it and Descriptor
        /// rebuilds it on first use.
        /// </summary>
        [NonSerialized]
        private SystemTypeDescriptor _descriptor;

        #endregion

        #region ctor

        public OracleFieldSettings()
            : this(OracleFieldType.Regular)
        {
        }

        /// <summary>
        /// Assigns through the Type setter, so asking for Identity is checked against the default
        /// NUMBER descriptor.
        /// </summary>
        public OracleFieldSettings(OracleFieldType type)
        {
            Type = type;
        }

        /// <summary>
        /// Extra settings are cloned rather than shared, so editing the copy's default, seed or
        /// body leaves the origin untouched; the descriptor cache is not copied and is rebuilt on
        /// demand.
        /// </summary>
        private OracleFieldSettings(OracleFieldSettings origin)
            : base(origin)
        {
            _type = origin._type;
            _sqlType = origin._sqlType;
            _length = origin._length;
            _precision = origin._precision;
            _scale = origin._scale;
            _extraSettings = origin._extraSettings.Clone();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Starts as NUMBER, so Descriptor resolves that type until SqlType is set.
        /// </summary>
        private string _sqlType = "NUMBER";

        /// <summary> Sql data type name. </summary>
        public string SqlType
        {
            get => _sqlType;
            set
            {
                // Assigning the same name returns early, leaving the facets and the kind as they
                // are.
                if (_sqlType == value)
                {
                    return;
                }

                // The cache must be cleared before the name changes; otherwise Descriptor would
                // keep answering for the old type. The descriptor's own TypeName is then stored
                // instead of the text as given.
                _descriptor = null;
                _sqlType = value;
                _sqlType = Descriptor.TypeName;
                // A facet that is already set is kept, a missing one gets a default (length 50,
                // precision 18, scale 4), and one the new type lacks becomes null; for example,
                // switching to a type with a length while Length is null gives 50.
                Length = Descriptor.HasLength ? Length ?? 50 : default(int?);
                Precision = Descriptor.HasPrecision ? Precision ?? 18 : default(byte?);
                Scale = Descriptor.HasScale ? Scale ?? 4 : default(sbyte?);
                // Going through the Type setter also replaces the identity settings with fresh
                // regular ones.
                if (Type == OracleFieldType.Identity && !Descriptor.IdentityAvaliable)
                {
                    Type = OracleFieldType.Regular;
                }
            }
        }

        /// <summary> Length of Char, Varchar2 or size store of text. </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public override int? Length
        {
            get => _length;
            set => _length = value;
        }

        /// <summary> Length of integer part of numeric. </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public byte? Precision
        {
            get => _precision;
            set => _precision = value;
        }

        /// <summary> Length of float part of numeric. </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public sbyte? Scale
        {
            get => _scale;
            set => _scale = value;
        }

        [JsonPropertyName("settings")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonInclude]
        [OracleFieldExtraSettingsJsonConverter]
        internal IOracleFieldExtraSettings ExtraSettingsForSerialization
        {
            // A regular field with no default is written as null, and WhenWritingNull then leaves
            // the property out of the JSON.
            get
            {
                // if value of regular field is null then save null
                return _extraSettings is OracleFieldRegularExtraSettings settings && string.IsNullOrEmpty(settings.DefaultValue)
                    ? null
                    : _extraSettings;
            }
            // Null on read becomes empty regular settings. _type is set directly from the
            // settings, skipping the Type setter's identity check and its recreation of the extra
            // settings.
            set
            {
                _extraSettings = value ?? new OracleFieldRegularExtraSettings();
                _type = _extraSettings.Type;
            }
        }

        [JsonIgnore]
        public IOracleFieldExtraSettings ExtraSettings
        {
            get
            {
                return _extraSettings;
            }

            // Null recreates empty settings for the current Type. Non-null settings must already
            // match Type, so change Type before assigning settings of another kind.
            set
            {
                if (value is null)
                {
                    CreateExtraSettings();
                }
                else
                {
                    if (value.Type != Type)
                    {
                        throw new ArgumentOutOfRangeException(nameof(value), "Type of extra settings and object are different");
                    }

                    _extraSettings = value;
                }
            }
        }

        /// <summary> Connection target platform </summary>
        [JsonIgnore]
        public override DatabasePlatform Platform => OraclePlatformManager.Platform;

        [JsonIgnore]
        public OracleFieldType Type
        {
            get => _type;
            set
            {
                if (_type == value)
                {
                    return;
                }

                // Identity needs a descriptor that allows it, so SqlType has to be changed first.
                if (value == OracleFieldType.Identity && !Descriptor.IdentityAvaliable)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Change SqlType to Identity suportable first");
                }

                _type = value;
                // Any change of kind throws away the previous extra settings; for example,
                // switching from Regular to Computed loses the default value.
                CreateExtraSettings();
            }
        }

        /// <summary>
        /// This follows whether a length is stored, not whether the descriptor supports one.
        /// </summary>
        [JsonIgnore]
        public override bool HasLength => Length.HasValue;

        [JsonIgnore]
        public override bool Identity => Type == OracleFieldType.Identity;

        [JsonIgnore]
        public SystemTypeDescriptor Descriptor => _descriptor ?? (_descriptor = OracleHelper.Types.Descriptors.GetDescriptorByType(_sqlType));

        [JsonIgnore]
        public bool IsUnicode => Descriptor.IsUnicode;

        #endregion

        #region Methods

        /// <summary>
        /// A missing length is passed as 0. Each resulting type is mapped to a CLR type handle that
        /// carries the field's Nullable flag.
        /// </summary>
        public override DataTypeHandle[] GetDataTypes()
        {
            return Descriptor.GetDataTypes(_length.GetValueOrDefault(), Precision, Scale, true)
                .Select(dt => dt.GetClrType().GetHandle(isNullable: Nullable))
                .ToArray();
        }

        /// <summary>
        /// Delegates to the extra settings with the descriptor's base native type: regular fields
        /// convert their default text, while identity and computed fields give null.
        /// </summary>
        public override string GetCodeDefault()
            => ExtraSettings.GetCodeDefault(Descriptor.BaseType);

        public override IDatabaseFieldSettings Clone()
            => new OracleFieldSettings(this);

        /// <summary>
        /// Builds the field's identity from the parent object's schema name and object name plus
        /// this field's Name.
        /// </summary>
        public override IDbObject GetDbObject(IDatabaseDataObjectSettings parent)
        {
            var p = parent.GetDbObject();
            return new DbObject(p.SchemaName, p.ObjectName, Name);
        }

        #endregion

        #region Private methods

        private void CreateExtraSettings()
        {
            // An enum value outside the three known kinds throws instead of leaving the settings
            // unset.
            _extraSettings = Type switch
            {
                OracleFieldType.Regular => new OracleFieldRegularExtraSettings(),
                OracleFieldType.Identity => new OracleFieldIdentityExtraSettings(),
                OracleFieldType.Computed => new OracleFieldComputedExtraSettings(),
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Shows the name followed by the display name of the first CLR data type; Enumerable.First
        /// throws if GetDataTypes returns none.
        /// </summary>
        public override string ToString()
            => $"{Name} {GetDataTypes().First().GetClrDataType().GetDataTypeDescriptor(false, false).DisplayName}";

        #endregion
    }
}
