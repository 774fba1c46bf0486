/*
 * Maps ResImagePackLink to and from a bare JSON string holding its NameBase; JSON null reads as
 * ResImagePackLink.Default.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Resources;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Resources;

public class ResImagePackLinkConverter :
    JsonConverter<ResImagePackLink>
{
    public override ResImagePackLink Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.String:
                return new ResImagePackLink(reader.GetString());
            case JsonTokenType.Null:
                // Only JSON null gives Default here; unlike ResFileLinkConverter, a None token
                // falls through to the exception.
                return ResImagePackLink.Default;
            default:
                throw new JsonException("Expected a string to deserialize ResFileLink.");
        }
    }

    public override void Write(Utf8JsonWriter writer, ResImagePackLink value, JsonSerializerOptions options)
    {
        // A null NameBase is written as JSON null, which Read maps back to Default.
        writer.WriteStringValue(value.NameBase);
    }
}
