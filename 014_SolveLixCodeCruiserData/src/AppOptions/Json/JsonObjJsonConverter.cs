/*
 * Converts JsonObj trees to and from JSON text while keeping comments. A comment starting with '#'
 * becomes the description of the next property, and any other comment becomes a standalone comment
 * item in place. The static Read and Write helpers set up Utf8JsonReader, with comments and
 * trailing commas allowed, and Utf8JsonWriter, with indented output. They then hand off to the
 * converter methods, which handle nested objects by calling themselves on the same reader or
 * writer. Reading an array throws. Writing to a string also turns the writer's block comments into
 * line comments.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{

    public sealed class JsonObjJsonConverter : JsonConverter<JsonObj>
    {

        /// <summary>
        /// Marks a comment as a property description, both when reading and when writing.
        /// </summary>
        private const string DescPrefix = "#";

        private static readonly JsonObjJsonConverter Converter = new JsonObjJsonConverter();
        /// <summary>
        /// Without RegexOptions.Singleline the dot stops at line breaks, so only block comments on
        /// a single line match.
        /// </summary>
        private static readonly Regex MultiLineCommentRegex = new Regex(@"/\*(.*?)\*/", RegexOptions.Compiled);

        /// <summary>
        /// Buffers the stream into a byte array sized from its Length, then parses the buffer. The
        /// stream therefore must support Length.
        /// </summary>
        public static JsonObj Read(Stream stream)
        {
            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            return Read(bytes);
        }

        /// <summary>
        /// Encodes the text as UTF-8 and parses it with the same reader settings as the stream
        /// overload.
        /// </summary>
        public static JsonObj Read(string json) => Read(Encoding.UTF8.GetBytes(json));

        private static JsonObj Read(byte[] bytes)
        {
            // Comments are passed through as tokens so the converter can turn them into
            // descriptions and comment items.
            var reader = new Utf8JsonReader(
                bytes,
                new JsonReaderOptions
                {
                    CommentHandling = JsonCommentHandling.Allow, // allow comments in the json data
                    AllowTrailingCommas = true // allow trailing commas in the json data
                });

            // Empty input yields null rather than an exception; comments before the root object
            // are passed over.
            do
            {
                if (!reader.Read())
                    return null;
            } while (reader.TokenType == JsonTokenType.Comment);

            // Default serializer options are passed; this converter's Read only hands them on to
            // nested reads.
            return Converter.Read(ref reader, typeof(JsonObj), JsonSerializerOptions.Default);
        }

        /// <summary>
        /// Disposing the writer at the end of the using block flushes the indented output into the
        /// stream. With Default options, null-valued properties are written as null.
        /// </summary>
        public static void Write(Stream stream, JsonObj value)
        {
            using (var writer = new Utf8JsonWriter(
                stream,
                new JsonWriterOptions
                {
                    Indented = true
                }))
            {
                Converter.Write(writer, value, JsonSerializerOptions.Default);
            }
        }

        public static string Write(JsonObj value, bool replaceMultilineComments = true)
        {
            using (var tempStream = new MemoryStream())
            {
                Write(tempStream, value);
                tempStream.Flush();
                tempStream.Seek(0, SeekOrigin.Begin);
                using (var reader = new StreamReader(tempStream, Encoding.UTF8, true))
                {
                    var json = reader.ReadToEnd();
                    return replaceMultilineComments
                               ? ReplaceMultiLineCommentsWithSingleLine(json)
                               : json;
                }
            }
        }

        public static string ReplaceMultiLineCommentsWithSingleLine(string json)
        {
            return MultiLineCommentRegex.Replace(
                json,
                match =>
                {
                    var lines = match.Groups[1].Value.Split('\n');
                    return string.Join("\n", lines.Select(line => "//" + line.Trim()));
                });
        }

        /// <summary>
        /// Expects the reader on the object's StartObject and leaves it on the matching EndObject,
        /// which lets the nested-object case recurse on the same reader.
        /// </summary>
        public override JsonObj Read(
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            var jsonObj = new JsonObj();

            if (reader.TokenType != JsonTokenType.StartObject)
                throw new JsonException("Expected StartObject token.");

            // Holds description text from '#' comments until the next property takes it.
            string pendingDescription = null;

            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.EndObject)
                    break;

                switch (reader.TokenType)
                {
                    case JsonTokenType.PropertyName:
                    {
                        var propertyName = reader.GetString();

                        // Comments between a property name and its value are skipped and
                        // discarded.
                        while (reader.Read() && reader.TokenType == JsonTokenType.Comment) { }

                        switch (reader.TokenType)
                        {
                            case JsonTokenType.Null:
                                jsonObj.Items.Add(JsonProperty.Create(propertyName, null, pendingDescription));
                                pendingDescription = null;
                                break;
                            case JsonTokenType.String:
                                jsonObj.Items.Add(
                                    JsonProperty.Create(propertyName, new JsonStringValue(reader.GetString()),
                                                        pendingDescription));
                                pendingDescription = null;
                                break;
                            case JsonTokenType.Number:
                                jsonObj.Items.Add(
                                    JsonProperty.Create(propertyName, new JsonNumberValue(reader.GetDecimal()),
                                                        pendingDescription));
                                pendingDescription = null;
                                break;
                            case JsonTokenType.True:
                            case JsonTokenType.False:
                                jsonObj.Items.Add(
                                    JsonProperty.Create(propertyName, new JsonBoolValue(reader.GetBoolean()),
                                                        pendingDescription));
                                pendingDescription = null;
                                break;
                            // A nested object is read recursively. The recursive call consumes up
                            // to its own EndObject, so the outer loop resumes after it.
                            case JsonTokenType.StartObject:
                                jsonObj.Items.Add(
                                    JsonProperty.Create(propertyName,
                                                        new JsonObjValue(this.Read(ref reader, typeToConvert,
                                                                              options)), pendingDescription));
                                pendingDescription = null;
                                break;
                            // Arrays and any other value token stop the read with a JsonException.
                            default:
                                throw new JsonException($"Unsupported JSON token type: {reader.TokenType}");
                        }
                    }
                        break;

                    case JsonTokenType.Comment:
                    {
                        var comment = reader.GetComment();

                        // Leading spaces and tabs are ignored when checking the prefix.
                        // Consecutive description comments are appended to each other; += on a
                        // null string starts from empty. The writer emits "# " plus the
                        // description, so //# Port reads back as description "Port".
                        if (comment.TrimStart(' ', '\t').StartsWith(DescPrefix))
                        {
                            pendingDescription += comment.Substring(DescPrefix.Length).Trim(' ', '\t');
                        }
                        else
                        {
                            // Other comments keep their position as standalone items in the
                            // object.
                            jsonObj.Items.Add(new JsonComment(reader.GetComment()));
                        }
                    }
                        break;
                }
            }

            // A description with no property after it is kept as a plain comment, so on writing it
            // loses its '#' marker.
            if (pendingDescription != null)
                jsonObj.Items.Add(new JsonComment(pendingDescription));

            return jsonObj;
        }

        /// <summary>
        /// Writes items in list order; items that are neither properties nor comments are skipped.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, JsonObj value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            foreach (var item in value.Items)
            {
                switch (item)
                {
                    case JsonProperty jsonProperty:

                        // A description is written as a "# " comment just before its property.
                        // Null or whitespace-only descriptions are dropped.
                        if (!string.IsNullOrWhiteSpace(jsonProperty.Description))
                        {
                            writer.WriteCommentValue(DescPrefix + " " + jsonProperty.Description);
                        }

                        var propertyName = jsonProperty.Name;

                        switch (jsonProperty.Value)
                        {
                            case JsonStringValue jsonStringValue:
                                writer.WriteString(propertyName, jsonStringValue.Value);
                                break;

                            case JsonNumberValue jsonNumberValue:
                                // When IsInteger is set, IntegerValue is written; otherwise the
                                // decimal Value is written.
                                if (jsonNumberValue.IsInteger)
                                {
                                    writer.WriteNumber(propertyName, jsonNumberValue.IntegerValue);
                                }
                                else
                                {
                                    writer.WriteNumber(propertyName, jsonNumberValue.Value);
                                }

                                break;

                            case JsonBoolValue jsonBoolValue:
                                writer.WriteBoolean(propertyName, jsonBoolValue.Value);
                                break;

                            case JsonObjValue jsonObjValue:
                                writer.WritePropertyName(propertyName);
                                this.Write(writer, jsonObjValue.Value, options);
                                break;

                            // A null value is written as JSON null unless the options ignore nulls
                            // or defaults. In that case the property is left out, but its
                            // description comment has already been written.
                            case null:
                                if (options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingDefault &&
                                    options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingNull)
                                    writer.WriteNull(propertyName);

                                break;

                            // Any other IJsonValue implementation throws.
                            default:
                                throw new JsonException(
                                    $"Unsupported JSON property type: {jsonProperty.Value?.GetType()}");
                        }

                        break;

                    // Plain comments are written as block comments; they become // lines only
                    // through the string Write.
                    case JsonComment jsonComment:
                        writer.WriteCommentValue(jsonComment.Text);
                        break;
                }
            }

            writer.WriteEndObject();
        }

    }
}
