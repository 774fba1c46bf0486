/*
 * Maps a data-object kind to the extra-settings class that the base converter deserializes. None
 * and undefined numbers throw ArgumentOutOfRangeException, and the attribute lets a property
 * select this converter.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Object;

namespace SolveLix.Database.PostgreSQL.Serialization;

public sealed class PostgreSQLDataObjectExtraSettingsJsonConverter : ExtraSettingsJsonConverter<IPostgreSQLDataObjectExtraSettings, PostgreSQLDataObjectType>
{
    protected override Type GetSettingsType(PostgreSQLDataObjectType kind) => kind switch
    {
        PostgreSQLDataObjectType.Table => typeof(PostgreSQLDataObjectTableExtraSettings),
        PostgreSQLDataObjectType.View => typeof(PostgreSQLDataObjectViewExtraSettings),
        _ => throw new ArgumentOutOfRangeException(nameof(kind))
    };
}

public sealed class PostgreSQLDataObjectExtraSettingsJsonConverterAttribute : JsonConverterAttribute
{
    /// <summary>
    /// Passes the converter type to JsonConverterAttribute, from which the serializer creates the
    /// converter.
    /// </summary>
    public PostgreSQLDataObjectExtraSettingsJsonConverterAttribute() : base(typeof(PostgreSQLDataObjectExtraSettingsJsonConverter)) { }
}
