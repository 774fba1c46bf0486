/*
 * Maps ResFileLink to and from a bare JSON string holding its File value; JSON null and an unread
 * token both give ResFileLink.Default.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Resources;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Resources;

public class ResFileLinkConverter :
    JsonConverter<ResFileLink>
{
    public override ResFileLink Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.String:
                return new ResFileLink(reader.GetString());
            case JsonTokenType.Null:
            case JsonTokenType.None:
                return ResFileLink.Default;
            default:
                throw new JsonException("Expected a string to deserialize ResFileLink.");
        }
    }

    public override void Write(Utf8JsonWriter writer, ResFileLink value, JsonSerializerOptions options)
    {
        // A null File is written as JSON null, which Read maps back to Default.
        writer.WriteStringValue(value.File);
    }
}
