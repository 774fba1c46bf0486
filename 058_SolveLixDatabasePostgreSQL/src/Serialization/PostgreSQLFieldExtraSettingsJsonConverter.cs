/*
 * Maps a column kind to its extra-settings class for the base converter's read. None and undefined
 * numbers throw ArgumentOutOfRangeException instead of falling back to a default class.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Field;

namespace SolveLix.Database.PostgreSQL.Serialization;

public sealed class PostgreSQLFieldExtraSettingsJsonConverter : ExtraSettingsJsonConverter<IPostgreSQLFieldExtraSettings, PostgreSQLFieldType>
{
    /// <summary>
    /// Each of the three defined kinds has its own class, so the kind read from "type" decides
    /// which properties are filled.
    /// </summary>
    protected override Type GetSettingsType(PostgreSQLFieldType kind) => kind switch
    {
        PostgreSQLFieldType.Regular => typeof(PostgreSQLFieldRegularExtraSettings),
        PostgreSQLFieldType.Identity => typeof(PostgreSQLFieldIdentityExtraSettings),
        PostgreSQLFieldType.Computed => typeof(PostgreSQLFieldComputedExtraSettings),
        _ => throw new ArgumentOutOfRangeException(nameof(kind))
    };
}

public sealed class PostgreSQLFieldExtraSettingsJsonConverterAttribute : JsonConverterAttribute
{
    public PostgreSQLFieldExtraSettingsJsonConverterAttribute() : base(typeof(PostgreSQLFieldExtraSettingsJsonConverter)) { }
}
