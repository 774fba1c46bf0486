/*
 * Holds the settings of a PostgreSQL column: its SQL type name, optional length, precision and
 * scale, and extra settings whose class sets the field type (Regular, Identity or Computed). A
 * type descriptor is looked up from the SQL type, cached, and dropped whenever SqlType changes.
 * The SqlType setter then normalizes the name, fills in or clears length, precision and scale, and
 * downgrades Identity when the new type can't support it. Data types, code defaults and ToString
 * all read through the descriptor, and the JSON form leaves out regular settings that have no
 * default value.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;
using SolveLix.Database.PostgreSQL.Helper;
using SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Field;
using SolveLix.Database.PostgreSQL.Serialization;
using SolveLix.Database.PostgreSQL.Types;
using SolveLix.DatatypeSystem.Contracts;
using DataTypeHandle = SolveLix.DatatypeSystem.Contracts.DataTypeHandle;

namespace SolveLix.Database.PostgreSQL.Objects;

[Serializable]
public sealed class PostgreSQLFieldSettings : DatabaseFieldSettings
{
    /// <summary>
    /// New fields start as "integer", so a descriptor can be resolved before SqlType is ever set.
    /// </summary>
    private string _sqlType = "integer";
    private IPostgreSQLFieldExtraSettings? _extraSettings;
    private int? _length;
    private byte? _precision;
    private sbyte? _scale;
    /// <summary>
    /// The cached descriptor is not serialized; it is looked up again from _sqlType when first
    /// needed.
    /// </summary>
    [NonSerialized] private SystemTypeDescriptor? _descriptor;

    public PostgreSQLFieldSettings()
        : this(PostgreSQLFieldType.Regular)
    {        
    }

    public PostgreSQLFieldSettings(PostgreSQLFieldType type)
    {
        // On first assignment the setter creates the extra settings and returns early, so the
        // identity check is skipped here.
        Type = type;
    }

    private PostgreSQLFieldSettings(PostgreSQLFieldSettings origin) : base(origin)
    {
        _sqlType = origin._sqlType;
        _length = origin._length;
        _precision = origin._precision;
        _scale = origin._scale;
        _extraSettings = origin._extraSettings.Clone();
    }

    public string SqlType
    {
        get => _sqlType;
        set
        {
            // The cache is cleared before the new name is stored so that Descriptor looks up the
            // new type. The name is then replaced by the descriptor's canonical TypeName.
            if (_sqlType == value) return;
            _descriptor = null;
            _sqlType = value;
            _sqlType = Descriptor.TypeName;
            // Values that already exist are kept, and missing ones get defaults of length 50,
            // precision 18 and scale 4. Example: a field with Length null moved to a type with a
            // length gets 50; moved to a type without one, Length becomes null.
            Length = Descriptor.HasLength
                ? Length ?? 50
                : null;
                
            Precision = Descriptor.HasPrecision
                ? Precision ?? 18
                : null;
                
            Scale = Descriptor.HasScale
                ? Scale ?? 4
                : null;   
            
            // Changing to a type without identity support quietly turns an Identity field into a
            // Regular one instead of throwing.
            if (Type == PostgreSQLFieldType.Identity && !Descriptor.IdentityAvaliable)
                Type = PostgreSQLFieldType.Regular;
        }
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
    public sbyte? Scale
    {
        get => _scale; 
        set => _scale = value;
    }

    [JsonPropertyName("settings")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [JsonInclude]
    [PostgreSQLFieldExtraSettingsJsonConverter]
    internal IPostgreSQLFieldExtraSettings? ExtraSettingsForSerialization
    {
        get
        {
            // A regular field with no default value holds nothing worth writing, so it is returned
            // as null and WhenWritingNull leaves it out.
            if (_extraSettings is PostgreSQLFieldRegularExtraSettings srv && string.IsNullOrEmpty(srv.DefaultValue))
                return null;

            return _extraSettings;
        }
        // A missing or null value rebuilds empty Regular settings, which matches the getter.
        set => _extraSettings = value ?? new PostgreSQLFieldRegularExtraSettings();
    }

    [JsonIgnore]
    public IPostgreSQLFieldExtraSettings? ExtraSettings
    {
        get => _extraSettings;
        set => _extraSettings = value;
    }

    [JsonIgnore] public override DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

    [JsonIgnore]
    public PostgreSQLFieldType Type
    {
        // Type is read from the extra settings, which the constructors always create.
        get => _extraSettings!.Type;
        set
        {
            // This branch runs only on the first assignment, from the constructor. The new
            // settings already have the requested type, so the check below returns at once.
            if (_extraSettings == null)
            {
                CreateExtraSettings(value);
            }

            if (_extraSettings?.Type == value)
                return;

            // Identity can only be chosen once SqlType names a type whose descriptor allows it;
            // otherwise this throws.
            if (value == PostgreSQLFieldType.Identity && !Descriptor.IdentityAvaliable)
                throw new ArgumentOutOfRangeException("value", $"Change {nameof(SqlType)} to Identity supportable first");

            CreateExtraSettings(value);
        }
    }

    [JsonIgnore] public override bool Identity => Type == PostgreSQLFieldType.Identity;

    [JsonIgnore] public override bool HasLength => Length.HasValue;

    /// <summary>
    /// Looked up once per SqlType value and cached until the setter clears it.
    /// </summary>
    [JsonIgnore]
    public SystemTypeDescriptor Descriptor =>   _descriptor ??= PostgreSQLHelper.Types.Descriptors.GetDescriptorByType(_sqlType);

    [JsonIgnore] public bool IsUnicode => Descriptor.IsUnicode;        

    public override DataTypeHandle[] GetDataTypes()
    {
        // A null length is passed as 0. Each type the descriptor returns becomes a CLR type handle
        // that carries this field's Nullable flag.
        return Descriptor
            .GetDataTypes(_length ?? 0, Precision, Scale)
            .Select(dt => dt.GetClrType().GetHandle(false, Nullable))
            .ToArray();
    }

    public override string? GetCodeDefault()
    {
        // The descriptor's base type is passed to the settings, so only Regular settings can turn
        // a default into code.
        return ExtraSettings.GetCodeDefault(Descriptor.BaseType);
    }

    public override IDatabaseFieldSettings Clone()
    {
        return new PostgreSQLFieldSettings(this);
    }
    
    public override IDbObject GetDbObject(IDatabaseDataObjectSettings parent)
    {
        var parentDbObj = parent.GetDbObject();
        // The field's identity is the parent's schema and object name plus this field's Name.
        return new DbObject(parentDbObj.SchemaName, parentDbObj.ObjectName, Name);
    }

    private void CreateExtraSettings(PostgreSQLFieldType type)
    {
        // None and any undefined value throw, so a field is always Regular, Identity or Computed.
        IPostgreSQLFieldExtraSettings extraSettings = type switch
        {
            PostgreSQLFieldType.Regular => new PostgreSQLFieldRegularExtraSettings(),
            PostgreSQLFieldType.Identity => new PostgreSQLFieldIdentityExtraSettings(),
            PostgreSQLFieldType.Computed => new PostgreSQLFieldComputedExtraSettings(),
            PostgreSQLFieldType.None => throw new ArgumentOutOfRangeException(nameof(type)),
            _ => throw new ArgumentOutOfRangeException(nameof(type))
        };

        _extraSettings = extraSettings;
    }

    public override string ToString()
    {
        // Shows the name followed by the display name of the first mapped data type.
        return $"{Name} {GetDataTypes().First().GetClrDataType().GetDataTypeDescriptor().DisplayName}";
    }
}
