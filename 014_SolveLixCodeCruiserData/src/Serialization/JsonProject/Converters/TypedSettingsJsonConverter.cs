/*
 * Reads polymorphic settings by buffering the whole JSON object and finding its "type" property
 * case-insensitively. The property is turned into the enum kind, and the subclass creates an
 * instance of that kind only so its concrete class can be learned. The buffered object is then
 * deserialized as that class with the same options. Writing serializes the value by its runtime
 * class, and subclasses supply only the mapping from kind to instance.
 */
#nullable enable

using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.Data.Notifiers;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters
{
    /// <summary>
    /// Writes settings as their concrete class (its "type" property included) and reads them back
    /// into the class that "type" names.
    /// </summary>
    internal abstract class TypedSettingsJsonConverter<TSettings, TKind> : JsonConverter<TSettings>
        where TSettings : class
        where TKind : struct, Enum
    {
        protected abstract TSettings Create(TKind kind);

        public override TSettings? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                return null;

            using var doc = JsonDocument.ParseValue(ref reader);
            if (!TryGetProperty(doc.RootElement, "type", out var typeElement))
                throw new JsonException($"Missed property 'type' of {typeof(TSettings).Name}");

            // A numeric type is cast with no range check, while a name is matched ignoring case,
            // so {"type":"s3"} gives FileStorageType.S3.
            var kind = typeElement.ValueKind == JsonValueKind.Number
                ? (TKind)Enum.ToObject(typeof(TKind), typeElement.GetInt32())
                : Enum.Parse<TKind>(typeElement.GetString()!, ignoreCase: true);
            // The instance is thrown away; only its class is used.
            var type = Create(kind).GetType();
            // In both subclasses TSettings is an interface, so this converter does not handle the
            // concrete class again.
            return (TSettings?)doc.RootElement.Deserialize(type, options);
        }

        public override void Write(Utf8JsonWriter writer, TSettings value, JsonSerializerOptions options)
        {
            // Serializing by the runtime class writes all of its properties, not just the
            // interface's.
            JsonSerializer.Serialize(writer, value, value.GetType(), options);
        }

        /// <summary>
        /// The lookup ignores case, so "Type" or "TYPE" is found too, and the first match wins.
        /// </summary>
        private static bool TryGetProperty(JsonElement element, string name, out JsonElement value)
        {
            foreach (var property in element.EnumerateObject())
            {
                if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    value = property.Value;
                    return true;
                }
            }

            value = default;
            return false;
        }
    }

    internal sealed class FileStorageSettingsJsonConverter : TypedSettingsJsonConverter<IFileStorageSettings, FileStorageType>
    {
        /// <summary>
        /// Unknown kinds, including out-of-range numbers cast by Read, throw
        /// ArgumentOutOfRangeException here.
        /// </summary>
        protected override IFileStorageSettings Create(FileStorageType kind) => kind switch
        {
            FileStorageType.Custom => new CustomFileStorageSettings(),
            FileStorageType.FileSystem => new FileSystemFileStorageSettings(),
            FileStorageType.Database => new DatabaseFileStorageSettings(),
            FileStorageType.AzureBlob => new AzureBlobFileStorageSettings(),
            FileStorageType.S3 => new S3FileStorageSettings(),
            _ => throw new ArgumentOutOfRangeException(nameof(kind))
        };
    }

    internal sealed class NotifierSettingsJsonConverter : TypedSettingsJsonConverter<INotifierSettings, NotifierType>
    {
        protected override INotifierSettings Create(NotifierType kind) => Notifier.CreateSettings(kind);
    }

    public sealed class FileStorageSettingsJsonConverterAttribute : JsonConverterAttribute
    {
        public FileStorageSettingsJsonConverterAttribute() : base(typeof(FileStorageSettingsJsonConverter))
        {
        }
    }
}
