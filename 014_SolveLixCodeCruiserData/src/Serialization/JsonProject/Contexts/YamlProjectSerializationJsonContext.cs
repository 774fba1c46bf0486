/*
 * Reads and writes project files with a .yml extension, always writing JSON through
 * System.Text.Json but accepting both JSON and older YAML content on read. Deserialize checks the
 * first non-whitespace byte to choose a path, and YAML is converted to JSON text so the same
 * serializer options apply to either input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.RepresentationModel;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Contexts
{
    public sealed class YamlProjectSerializationJsonContext : ProjectSerializationJsonContext
    {
        /// <summary>
        /// Unquoted YAML scalars are typed where possible, so numbers and booleans reach the JSON
        /// step as such rather than as strings.
        /// </summary>
        private static IDeserializer LegacyYamlDeserializer { get; } = new DeserializerBuilder()
            .WithNamingConvention(CamelCaseNamingConvention.Instance)
            .WithAttemptingUnquotedStringTypeDeserialization()
            .Build();

        #region Public Variables

        public override JsonSerializationType SerializationType { get { return JsonSerializationType.yaml; } }

        public override string FileExtension { get { return ".yml"; } }

        #endregion

        #region Public Methods

        public override void Serialize<T>(Stream stream, T obj, JsonSerializerOptions options)
        {
            JsonSerializer.Serialize(stream, obj, options);
        }

        public override T Deserialize<T>(Stream stream, JsonSerializerOptions options)
        {
            // The whole stream is buffered because the format check needs the first bytes and the
            // YAML path reads them again; empty input returns default.
            using var ms = new MemoryStream();
            stream.CopyTo(ms);
            byte[] bytes = ms.ToArray();
            if (bytes.Length == 0)
            {
                return default!;
            }

            if (IsUtf8JsonDocument(bytes))
            {
                return JsonSerializer.Deserialize<T>(bytes, options)!;
            }

            using var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, detectEncodingFromByteOrderMarks: true, bufferSize: 1024, leaveOpen: false);
            // Input made only of whitespace fails the JSON check and lands here, where it
            // deserializes to null and throws.
            object raw = LegacyYamlDeserializer.Deserialize<object>(reader)
                ?? throw new JsonException("Legacy YAML deserialized to null.");
            // Round-tripping through JSON text lets the same options and converters used for JSON
            // input build T from the YAML data.
            string json = JsonSerializer.Serialize(raw, options);
            return JsonSerializer.Deserialize<T>(json, options)!;
        }

        /// <summary>
        /// JSON object/array open: after optional whitespace, first meaningful byte is <c>{</c>, <c>[</c>, or a quote (string root).
        /// </summary>
        private static bool IsUtf8JsonDocument(ReadOnlySpan<byte> utf8)
        {
            // Only space, tab, CR and LF are skipped; a byte order mark counts as content, so JSON
            // starting with one takes the YAML path.
            int i = 0;
            while (i < utf8.Length)
            {
                byte b = utf8[i++];
                if (b is not (0x20 or 0x09 or 0x0D or 0x0A))
                {
                    return b is (byte)'{' or (byte)'[' or (byte)'"';
                }
            }

            return false;
        }

        #endregion
    }
}
