/*
 * Describes one MySQL column: its SQL type string, its length, precision and scale, and a kind
 * (Regular, Identity or Computed) whose extra settings object must match that kind. Setting
 * SqlType refreshes a cached type descriptor and stores the descriptor's type name. It then keeps,
 * defaults or clears length, precision and scale according to what the descriptor allows, and
 * falls back from Identity to Regular when identity is unsupported. Setting Type rebuilds the
 * extra settings. JSON reading goes the other way, taking Type from the settings object it reads.
 */
namespace SolveLix.Database.MySQL.Objects;

using Database.Objects;
using ExtraSettings.Field;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;
using Helper;
using System.Linq;
using System.Text.Json.Serialization;
using System;
using Types;

/// <summary>MySQL field type</summary>
[Serializable]
public sealed class MySQLFieldSettings : DatabaseFieldSettings
{
    private MySQLFieldType _type;
    /// <summary>
    /// No setter runs for this initial value, so Descriptor fetches the descriptor for "int" lazily
    /// on first use.
    /// </summary>
    private string _sqlType = "int";
    /// <summary>
    /// Kept matching _type: the Type setter rebuilds it, and the ExtraSettings setter rejects a
    /// different kind.
    /// </summary>
    private IMySQLFieldExtraSettings? _extraSettings;
    private int? _length;
    private byte? _precision;
    private sbyte? _scale;

    /// <summary>Is NOT serialization</summary>
    [NonSerialized] private SystemTypeDescriptor? _descriptor;

    /// <summary>Ctor</summary>
    public MySQLFieldSettings()
        : this(MySQLFieldType.Regular)
    {
        // For serialization
    }

    /// <summary>Create typed field settings</summary>
    public MySQLFieldSettings(MySQLFieldType type) { Type = type; }

    /// <summary>
    /// Used by Clone. _descriptor is not copied and is rebuilt lazily from the copied _sqlType.
    /// </summary>
    private MySQLFieldSettings(MySQLFieldSettings origin) : base(origin)
    {
        _type = origin._type;
        _sqlType = origin._sqlType;
        _length = origin._length;
        _precision = origin._precision;
        _scale = origin._scale;
        // Clones the extra settings rather than sharing them, so editing the copy's seed or
        // default leaves the origin unchanged. The origin must already have extra settings.
        _extraSettings = origin._extraSettings!.Clone();
    }

    /// <summary>Field sqlType</summary>
    public string SqlType
    {
        get { return _sqlType; }
        set
        {
            // Assigning the same name returns early, so the cached descriptor and the length
            // values stay untouched.
            if (_sqlType == value) return;

            // Clears the cache before storing the new name so that Descriptor looks up the new
            // type. The stored name is then replaced by the descriptor's TypeName.
            _descriptor = null;
            _sqlType = value;
            _sqlType = Descriptor.TypeName;

            // A value is kept where the new type allows it, filled with a default where it is
            // missing, and cleared where the type forbids it. For example, a field with Length
            // null and Precision 10, switched to a type with length and precision but no scale,
            // ends with Length 50, Precision 10 and Scale null.
            Length    = Descriptor.HasLength    ? Length    ??  50 : null;
            Precision = Descriptor.HasPrecision ? Precision ??  18 : null;
            Scale     = Descriptor.HasScale     ? Scale     ??   4 : null;

            // Assigning Regular rebuilds the extra settings, so the identity seed and increment
            // are lost.
            if( Type == MySQLFieldType.Identity
                && !Descriptor.IdentityAvaliable
              )
                Type = MySQLFieldType.Regular;
        }
    }
    /// <inheritdoc/>
    [JsonIgnore(Condition =  JsonIgnoreCondition.WhenWritingNull)]
    public override int?  Length
    {
        get { return _length; }
        set { _length = value; }
    }

    /// <summary>Field precision</summary>
    [JsonIgnore(Condition =  JsonIgnoreCondition.WhenWritingNull)]
    public byte?  Precision
    {
        get { return _precision; }
        set { _precision = value; }
    }

    /// <summary>Field scale</summary>
    [JsonIgnore(Condition =  JsonIgnoreCondition.WhenWritingNull)]
    public sbyte? Scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    /// <summary>Serialization <see cref="ExtraSettings"/></summary>
    [JsonInclude]
    [JsonPropertyName("settings")]
    [JsonIgnore(Condition =  JsonIgnoreCondition.WhenWritingNull)]
    [Database.MySQL.Serialization.MySQLFieldExtraSettingsJsonConverter]
    internal IMySQLFieldExtraSettings? ExtraSettingsForSerialization
    {
        get
        {
            // Regular settings with a null or empty default are written as no settings node, while
            // identity and computed settings are always written.
            return _extraSettings is MySQLFieldRegularExtraSettings
                   && string.IsNullOrEmpty(((MySQLFieldRegularExtraSettings)_extraSettings).DefaultValue)
                     ? null
                     : _extraSettings;
        }
        set
        {
            // A missing node reads back as empty regular settings, mirroring the getter. _type is
            // set directly because the Type setter would replace the settings just read.
            _extraSettings = value
                          ?? new MySQLFieldRegularExtraSettings();
            _type = _extraSettings.Type;
        }
    }

    /// <summary>Field extra settings</summary>
    [JsonIgnore]
    public IMySQLFieldExtraSettings? ExtraSettings
    {
        get { return _extraSettings;  }
        set
        {
            // Null does not clear the settings; it rebuilds empty ones for the current Type.
            if (value is null)
            {
                CreateExtraSettings();
            }
            else if (value.Type != Type)
                throw new ArgumentOutOfRangeException(nameof(value), "Type of extra settings and object are different");
            else
                _extraSettings = value;
        }
    }

    /// <inheritdoc />
    [JsonIgnore] public override DatabasePlatform Platform => MySQLPlatformManager.Platform;

    /// <summary>Field extra settings type</summary>
    [JsonIgnore]
    public MySQLFieldType Type
    {
        get { return _type; }
        set
        {
            // An unchanged kind returns early, so the existing extra settings survive.
            if (_type == value) return;

            // Identity is accepted only when the current descriptor supports it, so SqlType has to
            // be switched first.
            if( value == MySQLFieldType.Identity
                && !Descriptor.IdentityAvaliable
              )
                throw new ArgumentOutOfRangeException(nameof(value), "Change SqlType to Identity suportable first");

            _type = value;
            // Every change of kind replaces the old extra settings with empty ones of the new
            // kind.
            CreateExtraSettings();
        }
    }

    /// <inheritdoc/>
    [JsonIgnore]
    public override bool HasLength => Length.HasValue;

    /// <inheritdoc/>
    [JsonIgnore] public override bool Identity => Type == MySQLFieldType.Identity;

    /// <summary>Field type descriptor</summary>
    [JsonIgnore]
    public SystemTypeDescriptor Descriptor => _descriptor ??= MySQLHelper.Types.Descriptors.GetDescriptorByType(_sqlType);

    /// <summary>At the time of serialization, the field is a Unicode string</summary>
    [JsonIgnore] public bool IsUnicode => Descriptor.IsUnicode;

    /// <inheritdoc />
    public override DataTypeHandle[] GetDataTypes() =>
        Descriptor.GetDataTypes(_length ?? 0, Precision, Scale, true)
                  .Select(dt
                              => dt.GetClrType().GetHandle(false, Nullable)
                   )
                  .ToArray();

    /// <inheritdoc />
    public override string? GetCodeDefault() => ExtraSettings!.GetCodeDefault(Descriptor.BaseType);

    /// <inheritdoc />
    public override IDatabaseFieldSettings Clone() => new MySQLFieldSettings(this);

    /// <inheritdoc />
    public override IDbObject GetDbObject(IDatabaseDataObjectSettings parent)
    {
        // The field's object reuses the parent's schema and object name and adds the field name.
        IDbObject parentDatabase = parent.GetDbObject();

        return new DbObject(parentDatabase.SchemaName,
                            parentDatabase.ObjectName, Name);
    }

    private void CreateExtraSettings()
    {
        // None and any undefined value throw, so Type must be a real kind before settings can be
        // built.
        _extraSettings = Type switch
                         {
                             MySQLFieldType.Regular     => new MySQLFieldRegularExtraSettings(),
                             MySQLFieldType.Identity    => new MySQLFieldIdentityExtraSettings(),
                             MySQLFieldType.Computed    => new MySQLFieldComputedExtraSettings(),
                             MySQLFieldType.None        => throw new ArgumentOutOfRangeException(),
                             _                          => throw new ArgumentOutOfRangeException()
                         };
    }
    /// <inheritdoc />
    public override string ToString()
    {
        // Takes the first CLR data type produced by GetDataTypes. First throws if the descriptor
        // yields none.
        var x = GetDataTypes()
               .Select(dt => dt.GetClrDataType())
               .First();

        return $"{Name} {x.GetDataTypeDescriptor(false, false).DisplayName}";
    }
}
