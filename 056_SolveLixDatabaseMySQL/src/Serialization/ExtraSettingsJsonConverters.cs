/*
 * Handles polymorphic JSON for extra settings. Writing uses the runtime class, so its own
 * properties appear. Reading buffers the object, finds its "type" property, maps that value to a
 * concrete class and deserializes into it. The attribute classes let a property name these
 * converters directly.
 */
namespace SolveLix.Database.MySQL.Serialization;

using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Objects;
using Objects.ExtraSettings.Field;
using Objects.ExtraSettings.Object;

/// <summary>
/// Writes extra settings with the properties of their own class, "Type" among them, and reads them
/// back into the class that this "Type" names.
/// </summary>
internal abstract class ExtraSettingsJsonConverter<T, TType> : JsonConverter<T>
    where T : class
    where TType : struct, Enum
{
    /// <summary>
    /// Maps a type value to the concrete class that is deserialized.
    /// </summary>
    protected abstract Type GetSettingsType(TType type);

    public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // ParseValue consumes the whole object, leaving the reader past it as a converter must.
        using var document = JsonDocument.ParseValue(ref reader);
        // The name match ignores case. First throws InvalidOperationException when there is no
        // type property.
        var type = document.RootElement.EnumerateObject()
                           .First(p => string.Equals(p.Name, "type", StringComparison.OrdinalIgnoreCase))
                           .Value;
        // A number such as 1 is cast as is; a name such as "view" is parsed ignoring case, and an
        // unknown name throws.
        var value = type.ValueKind == JsonValueKind.Number
            ? (TType)Enum.ToObject(typeof(TType), type.GetInt32())
            : Enum.Parse<TType>(type.GetString()!, true);

        return (T)document.RootElement.Deserialize(GetSettingsType(value), options)!;
    }

    /// <summary>
    /// Serializing as the runtime type rather than the interface T writes the concrete class's
    /// properties.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
        => JsonSerializer.Serialize(writer, value, value.GetType(), options);
}

internal sealed class MySQLFieldExtraSettingsJsonConverter : ExtraSettingsJsonConverter<IMySQLFieldExtraSettings, MySQLFieldType>
{
    /// <summary>
    /// Regular and any unlisted field type read as regular settings.
    /// </summary>
    protected override Type GetSettingsType(MySQLFieldType type) => type switch
    {
        MySQLFieldType.Identity => typeof(MySQLFieldIdentityExtraSettings),
        MySQLFieldType.Computed => typeof(MySQLFieldComputedExtraSettings),
        _ => typeof(MySQLFieldRegularExtraSettings)
    };
}

internal sealed class MySQLFieldExtraSettingsJsonConverterAttribute() : JsonConverterAttribute(typeof(MySQLFieldExtraSettingsJsonConverter));

internal sealed class MySQLDataObjectExtraSettingsJsonConverter : ExtraSettingsJsonConverter<IMySQLDataObjectExtraSettings, MySQLDataObjectType>
{
    /// <summary>
    /// Anything other than View reads as table settings.
    /// </summary>
    protected override Type GetSettingsType(MySQLDataObjectType type)
        => type == MySQLDataObjectType.View ? typeof(MySQLDataObjectViewExtraSettings) : typeof(MySQLDataObjectTableExtraSettings);
}

internal sealed class MySQLDataObjectExtraSettingsJsonConverterAttribute() : JsonConverterAttribute(typeof(MySQLDataObjectExtraSettingsJsonConverter));
