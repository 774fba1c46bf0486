/*
 * A generic converter reads an extra-settings object into a JSON document and finds its "type"
 * property in any letter case. It turns that value into the kind enum from a number or a name. It
 * then asks the subclass which class that kind needs and deserializes the whole object as that
 * class. Writing uses the value's runtime class, and the attributes let a property name either
 * converter.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Database.Oracle.Objects;
using SolveLix.Database.Oracle.Objects.ExtraSettings.Field;
using SolveLix.Database.Oracle.Objects.ExtraSettings.Object;

namespace SolveLix.Database.Oracle.Serialization
{
    /// <summary>
    /// Writes extra settings with the properties of their own class, "Type" among them, and reads them
    /// back into the class that this "Type" names.
    /// </summary>
    internal abstract class ExtraSettingsJsonConverter<T, TType> : JsonConverter<T>
        where T : class
        where TType : struct, Enum
    {
        protected abstract Type GetSettingsType(TType type);

        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            using var document = JsonDocument.ParseValue(ref reader);
            // First throws InvalidOperationException when no property is named "type".
            var type = document.RootElement.EnumerateObject()
                               .First(p => string.Equals(p.Name, "type", StringComparison.OrdinalIgnoreCase))
                               .Value;
            // A number goes through Enum.ToObject, which accepts values the enum doesn't define. A
            // name is parsed ignoring case, so "view" and "View" agree.
            var value = type.ValueKind == JsonValueKind.Number
                ? (TType)Enum.ToObject(typeof(TType), type.GetInt32())
                : Enum.Parse<TType>(type.GetString()!, true);

            // Deserializing as the concrete class rather than T fills that class's own properties.
            return (T)document.RootElement.Deserialize(GetSettingsType(value), options)!;
        }

        /// <summary>
        /// The runtime class is used so that properties of the concrete class beyond T are written
        /// too.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
            => JsonSerializer.Serialize(writer, value, value.GetType(), options);
    }

    internal sealed class OracleFieldExtraSettingsJsonConverter : ExtraSettingsJsonConverter<IOracleFieldExtraSettings, OracleFieldType>
    {
        /// <summary>
        /// Regular, None and any undefined number all read as regular settings.
        /// </summary>
        protected override Type GetSettingsType(OracleFieldType type) => type switch
        {
            OracleFieldType.Identity => typeof(OracleFieldIdentityExtraSettings),
            OracleFieldType.Computed => typeof(OracleFieldComputedExtraSettings),
            _ => typeof(OracleFieldRegularExtraSettings)
        };
    }

    internal sealed class OracleFieldExtraSettingsJsonConverterAttribute() : JsonConverterAttribute(typeof(OracleFieldExtraSettingsJsonConverter));

    internal sealed class OracleDataObjectExtraSettingsJsonConverter : ExtraSettingsJsonConverter<IOracleDataObjectExtraSettings, OracleDataObjectType>
    {
        /// <summary>
        /// Anything but View, None included, reads as table settings.
        /// </summary>
        protected override Type GetSettingsType(OracleDataObjectType type)
            => type == OracleDataObjectType.View ? typeof(OracleDataObjectViewExtraSettings) : typeof(OracleDataObjectTableExtraSettings);
    }

    internal sealed class OracleDataObjectExtraSettingsJsonConverterAttribute() : JsonConverterAttribute(typeof(OracleDataObjectExtraSettingsJsonConverter));
}
