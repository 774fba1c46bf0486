using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.Database.PostgreSQL.Serialization;

/// <summary>
/// Writes extra settings as their concrete class, whose "Type" names the kind, and reads them back
/// as the class of that kind. The kind may be stored as its name or its number.
/// </summary>
public abstract class ExtraSettingsJsonConverter<TSettings, TKind> : JsonConverter<TSettings>
    where TSettings : class
    where TKind : struct, Enum
{
    protected abstract Type GetSettingsType(TKind kind);

    public override TSettings? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
            return null;

        using var doc = JsonDocument.ParseValue(ref reader);
        foreach (var property in doc.RootElement.EnumerateObject())
        {
            if (!string.Equals(property.Name, "type", StringComparison.OrdinalIgnoreCase))
                continue;

            var kind = property.Value.ValueKind == JsonValueKind.Number
                ? (TKind)Enum.ToObject(typeof(TKind), property.Value.GetInt32())
                : Enum.Parse<TKind>(property.Value.GetString()!, true);
            return (TSettings?)doc.Deserialize(GetSettingsType(kind), options);
        }

        throw new JsonException($"{typeof(TSettings).Name} without type");
    }

    public override void Write(Utf8JsonWriter writer, TSettings value, JsonSerializerOptions options)
    {
        JsonSerializer.Serialize(writer, value, value.GetType(), options);
    }
}
