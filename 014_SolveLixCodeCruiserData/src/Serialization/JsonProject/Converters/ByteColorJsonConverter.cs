/*
 * Converts byte arrays to and from hex colour strings. Reading strips any leading '#', checks the
 * digits, then parses two characters per byte, and writing puts '#' before the upper-case hex of
 * the bytes.
 */
#nullable enable

using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters
{
    /// <summary>
    /// Writes an RGB byte triple as "#RRGGBB" and reads that form back.
    /// </summary>
    public sealed class ByteColorJsonConverter : JsonConverter<byte[]>
    {
        public override byte[]? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                return null;

            var text = reader.GetString()!.TrimStart('#');
            // Odd lengths such as "#ABC" and non-hex text are rejected, and an empty string after
            // the '#' also fails the int parse.
            if (text.Length % 2 != 0 || !int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _))
                throw new JsonException($"Invalid color '{text}'");

            var result = new byte[text.Length / 2];
            // For example, "#1A2B3C" gives three bytes: 0x1A, 0x2B and 0x3C.
            for (var i = 0; i < result.Length; i++)
                result[i] = byte.Parse(text.AsSpan(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return result;
        }

        public override void Write(Utf8JsonWriter writer, byte[] value, JsonSerializerOptions options)
        {
            // For example, {255, 0, 16} is written as "#FF0010".
            writer.WriteStringValue("#" + Convert.ToHexString(value));
        }
    }

    public sealed class ByteColorJsonConverterAttribute : JsonConverterAttribute
    {
        public ByteColorJsonConverterAttribute() : base(typeof(ByteColorJsonConverter))
        {
        }
    }
}
