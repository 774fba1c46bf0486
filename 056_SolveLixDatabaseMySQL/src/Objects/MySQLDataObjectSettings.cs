/*
 * Holds the settings of a MySQL table or view. The object type is not stored on its own: it is
 * read from the extra settings object, and changing Type swaps that object for one of the matching
 * class. In JSON, only a view's extra settings are written, and reading null yields table
 * settings. Clone copies the extra settings as well.
 */
namespace SolveLix.Database.MySQL.Objects;

using Contracts;
using Contracts.Objects;
using Database.Objects;
using ExtraSettings.Object;
using Serialization;
using System;
using System.Text.Json.Serialization;

/// <summary>Table or view settings</summary>
[Serializable]
public sealed class MySQLDataObjectSettings : DatabaseDataObjectSettings
{
    /// <summary>
    /// Both public constructors set Type, so this is non-null once any of them has run.
    /// </summary>
    private IMySQLDataObjectExtraSettings? _extraSettings;

    /// <summary>Ctor</summary>
    public MySQLDataObjectSettings() : this(MySQLDataObjectType.Table) { }

    /// <summary>Create typed object settings</summary>
    public MySQLDataObjectSettings(MySQLDataObjectType type) { Type = type; }

    /// <summary>
    /// The base constructor copies the shared object settings; Schema and the extra settings are
    /// handled here.
    /// </summary>
    private MySQLDataObjectSettings(MySQLDataObjectSettings origin) : base(origin)
    {
        Schema = origin.Schema;
        // Cloning the extra settings lets the copy change them without touching the origin.
        _extraSettings = origin._extraSettings!.Clone();
    }

    /// <summary>Database (schema) the object lives in</summary>
    [JsonPropertyOrder(-2)]
    public string Schema { get; set; }

    /// <summary>Serialization of <see cref="ExtraSettings"/>; a table writes none.</summary>
    [JsonInclude]
    [JsonPropertyName("settings")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [MySQLDataObjectExtraSettingsJsonConverter]
    internal IMySQLDataObjectExtraSettings? ExtraSettingsForSerialization
    {
        // Writing null for a table, together with WhenWritingNull, leaves the "settings" key out
        // of a table's JSON.
        get => _extraSettings is MySQLDataObjectTableExtraSettings ? null : _extraSettings;
        // A null read back becomes table settings. A view's object goes through the converter,
        // which picks its class from "type".
        set => _extraSettings = value ?? new MySQLDataObjectTableExtraSettings();
    }

    /// <summary>Object extra settings</summary>
    [JsonIgnore]
    public IMySQLDataObjectExtraSettings? ExtraSettings
    {
        get => _extraSettings;
        // Because Type reads from this object, assigning here also changes Type.
        set => _extraSettings = value;
    }

    /// <summary>Object type; a change replaces the extra settings.</summary>
    [JsonIgnore]
    public MySQLDataObjectType Type
    {
        // Type is derived from the class of the extra settings and has no field of its own.
        get => _extraSettings!.Type;
        set
        {
            // Setting the current type again keeps the existing settings; a real change discards
            // them.
            if (_extraSettings?.Type == value) return;

            // The new settings start out default. Enum values other than Table and View throw.
            _extraSettings = value switch
            {
                MySQLDataObjectType.Table => new MySQLDataObjectTableExtraSettings(),
                MySQLDataObjectType.View  => new MySQLDataObjectViewExtraSettings(),
                _                         => throw new ArgumentOutOfRangeException(nameof(value))
            };
        }
    }

    /// <inheritdoc />
    [JsonIgnore] public override DatabasePlatform Platform => MySQLPlatformManager.Platform;

    /// <inheritdoc />
    [JsonIgnore] public override bool AllowRelations => Type == MySQLDataObjectType.Table;

    /// <summary>Schema and name, e.g. "shop.orders"</summary>
    [JsonIgnore] public string FullName => Schema + "." + Name;

    /// <inheritdoc />
    public override IDatabaseFieldSettings CreateField() => new MySQLFieldSettings();

    /// <inheritdoc />
    public override IDatabaseDataObjectIndexSettings CreateIndex() => new MySQLDataObjectIndexSettings();

    /// <inheritdoc />
    public override IDatabaseDataObjectRelationSettings CreateRelation() => new MySQLDataObjectRelationSettings();

    /// <inheritdoc />
    public override IDbObject GetDbObject() => new DbObject(Schema, Name);

    /// <inheritdoc />
    public override IDatabaseDataObjectSettings Clone() => new MySQLDataObjectSettings(this);

    /// <inheritdoc />
    public override string ToString() => $"{Type} {FullName}";
}
