/*
 * Holds the settings of a PostgreSQL data object: its schema, which defaults to "public", and
 * type-specific extra settings that also encode whether it is a table or a view. Setting Type
 * swaps the extra settings object, so Type and ExtraSettings always move together. For JSON, table
 * settings are left out and missing settings are read back as a table. The object also acts as a
 * factory for matching field, index and relation settings, and Clone clones the extra settings as
 * well.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;
using SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Object;
using SolveLix.Database.PostgreSQL.Serialization;

namespace SolveLix.Database.PostgreSQL.Objects;

[Serializable]
public sealed class PostgreSQLDataObjectSettings : DatabaseDataObjectSettings
{
    /// <summary>
    /// An object with no schema set lands in "public".
    /// </summary>
    private string _schema = "public";
    private IPostgreSQLDataObjectExtraSettings? _extraSettings;

    /// <summary>
    /// The parameterless constructor, used when deserializing, starts as a Table.
    /// </summary>
    public PostgreSQLDataObjectSettings()
        : this(PostgreSQLDataObjectType.Table)
    {        
    }

    public PostgreSQLDataObjectSettings(PostgreSQLDataObjectType type)
    {
        // _extraSettings is still null here, so the Type setter always builds the first extra
        // settings object.
        Type = type;
    }

    private PostgreSQLDataObjectSettings(PostgreSQLDataObjectSettings origin) : base(origin)
    {
        _schema = origin._schema;
        // Extra settings are cloned, so changing a view body on the copy does not affect the
        // original.
        _extraSettings = origin.ExtraSettings.Clone();
    }

    [JsonPropertyOrder(-2)]
    public string Schema
    {
        get => _schema;
        set => _schema = value;
    }

    [JsonPropertyName("settings")]
    [JsonInclude]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    [PostgreSQLDataObjectExtraSettingsJsonConverter]
    internal IPostgreSQLDataObjectExtraSettings? ExtraSettingsForSerialization
    {
        // Table settings carry no data, so they are written as null and drop out of the JSON.
        get => _extraSettings is PostgreSQLDataObjectTableExtraSettings ? null : _extraSettings;
        // A missing or null "settings" value rebuilds Table settings, matching the getter.
        set => _extraSettings = value ?? new PostgreSQLDataObjectTableExtraSettings();
    }

    [JsonIgnore] public override DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

    [JsonIgnore]
    public PostgreSQLDataObjectType Type
    {
        // Type is read from the extra settings, which the constructors always set.
        get => _extraSettings!.Type;
        set
        {
            // Setting the current type keeps the existing settings; any other type replaces them,
            // so a View body is lost when switching to Table.
            if (_extraSettings?.Type == value)
                return;

            CreateExtraSettings(value);
        }
    }

    [JsonIgnore]
    public IPostgreSQLDataObjectExtraSettings? ExtraSettings
    {
        get => _extraSettings;
        set => _extraSettings = value;
    }

    [JsonIgnore]
    public override bool AllowRelations => Type == PostgreSQLDataObjectType.Table;

    /// <summary>
    /// Example: Schema "public" and Name "orders" give "public.orders".
    /// </summary>
    [JsonIgnore] public string FullName => Schema + "." + Name;

    private void CreateExtraSettings(PostgreSQLDataObjectType value)
    {
        // None and any undefined value throw, so Type can only be Table or View.
        IPostgreSQLDataObjectExtraSettings extraSettings = value switch
        {
            PostgreSQLDataObjectType.Table => new PostgreSQLDataObjectTableExtraSettings(),
            PostgreSQLDataObjectType.View => new PostgreSQLDataObjectViewExtraSettings(),
            PostgreSQLDataObjectType.None => throw new ArgumentOutOfRangeException(),
            _ => throw new ArgumentOutOfRangeException()
        };

        _extraSettings = extraSettings;
    }

    public override IDatabaseFieldSettings CreateField()
    {
        return new PostgreSQLFieldSettings();
    }

    public override IDatabaseDataObjectIndexSettings CreateIndex()
    {
        return new PostgreSQLDataObjectIndexSettings();
    }

    public override IDatabaseDataObjectRelationSettings CreateRelation()
    {
        return new PostgreSQLDataObjectRelationSettings();
    }

    /// <summary>
    /// Identifies the object by schema and name only.
    /// </summary>
    public override IDbObject GetDbObject()
    {
        return new DbObject(Schema, Name);
    }

    public override IDatabaseDataObjectSettings Clone()
    {
        return new PostgreSQLDataObjectSettings(this);
    }

    public override string ToString()
    {
        return $"{Type} {Schema}.{Name}";
    }
}
