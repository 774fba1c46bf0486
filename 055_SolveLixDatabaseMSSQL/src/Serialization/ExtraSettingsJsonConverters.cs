/*
 * Serializes the extra settings of MSSQL fields and objects, which come in several classes, and
 * the SQL type name of a field. The generic converter writes a value as its runtime class. On
 * reading, it looks up the "type" property to pick the concrete class. Each subclass maps enum
 * values to classes, and each attribute class lets a property name its converter. The SQL type
 * converter accepts either a name or a numeric type id.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Database.MSSQL.Helper;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Field;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Object;

namespace SolveLix.Database.MSSQL.Serialization
{
    /// <summary>
    /// Writes extra settings with the properties of their own class, "Type" among them, and reads them
    /// back into the class that this "Type" names.
    /// </summary>
    internal abstract class ExtraSettingsJsonConverter<T, TType> : JsonConverter<T>
        where T : class
        where TType : struct, Enum
    {
        /// <summary>
        /// Maps a discriminator value to the concrete class to deserialize into.
        /// </summary>
        protected abstract Type GetSettingsType(TType type);

        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // The whole value is buffered, so the discriminator can be read before the target
            // class is known, wherever it sits among the properties.
            using var document = JsonDocument.ParseValue(ref reader);
            // The property is matched case-insensitively, so "type" and "Type" both work; First
            // throws when no such property exists.
            var type = document.RootElement.EnumerateObject()
                               .First(p => string.Equals(p.Name, "type", StringComparison.OrdinalIgnoreCase))
                               .Value;
            // The discriminator may be a number or a name: for MSSQLFieldType, 2 and "identity"
            // both give Identity.
            var value = type.ValueKind == JsonValueKind.Number
                ? (TType)Enum.ToObject(typeof(TType), type.GetInt32())
                : Enum.Parse<TType>(type.GetString()!, true);

            // The same options are passed on, so the concrete class is read with the caller's
            // naming rules and converters.
            return (T)document.RootElement.Deserialize(GetSettingsType(value), options)!;
        }

        /// <summary>
        /// Serializing as the runtime class writes that class's own properties, not only those of
        /// T.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
            => JsonSerializer.Serialize(writer, value, value.GetType(), options);
    }

    internal sealed class MSSQLFieldExtraSettingsJsonConverter : ExtraSettingsJsonConverter<IMSSQLFieldExtraSettings, MSSQLFieldType>
    {
        /// <summary>
        /// Regular is the fallback, so None and any unlisted value are read as regular settings.
        /// </summary>
        protected override Type GetSettingsType(MSSQLFieldType type) => type switch
        {
            MSSQLFieldType.Identity => typeof(MSSQLFieldIdentityExtraSettings),
            MSSQLFieldType.Computed => typeof(MSSQLFieldComputedExtraSettings),
            _ => typeof(MSSQLFieldRegularExtraSettings)
        };
    }

    /// <summary>
    /// Lets a property name this converter as an attribute, for example
    /// [MSSQLFieldExtraSettingsJsonConverter].
    /// </summary>
    internal sealed class MSSQLFieldExtraSettingsJsonConverterAttribute() : JsonConverterAttribute(typeof(MSSQLFieldExtraSettingsJsonConverter));

    internal sealed class MSSQLDataObjectExtraSettingsJsonConverter : ExtraSettingsJsonConverter<IMSSQLDataObjectExtraSettings, MSSQLDataObjectType>
    {
        /// <summary>
        /// Every value other than View is read as table settings.
        /// </summary>
        protected override Type GetSettingsType(MSSQLDataObjectType type)
            => type == MSSQLDataObjectType.View ? typeof(MSSQLDataObjectViewExtraSettings) : typeof(MSSQLDataObjectTableExtraSettings);
    }

    internal sealed class MSSQLDataObjectExtraSettingsJsonConverterAttribute() : JsonConverterAttribute(typeof(MSSQLDataObjectExtraSettingsJsonConverter));

    /// <summary>
    /// Writes the SQL type by its script name; reads a name, or a type id as older files hold it.
    /// </summary>
    internal sealed class MSSQLFieldSqlTypeJsonConverter : JsonConverter<string>
    {
        /// <summary>
        /// A number token is read as a 16-bit id and replaced by that descriptor's script name; any
        /// other token is read as a string.
        /// </summary>
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            => reader.TokenType == JsonTokenType.Number
                ? SQLServerHelper.Types.Descriptors.GetDescriptor(reader.GetInt16()).ScriptName
                : reader.GetString();

        /// <summary>
        /// Always writes the name, so a file read with an id is written back with a name.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
            => writer.WriteStringValue(value);
    }

    internal sealed class MSSQLFieldSqlTypeJsonConverterAttribute() : JsonConverterAttribute(typeof(MSSQLFieldSqlTypeJsonConverter));
}
