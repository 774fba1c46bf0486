/*
 * Reads and writes a Filter in operator-keyed JSON form. The forms are {"op": "member"} when there
 * is no value, {"op": ["member", value]} when there is one, and {"op": null} on read. Read fills
 * the operator, member and value through the Filter serialization properties and demands a
 * single-property object. Write picks the string or array form by whether ValueForSerialization is
 * null. Unlike the member-keyed converter, it writes every operator under its stored name.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters.Expressions
{
    public sealed class FilterOpObjJsonConverter : JsonConverter<Filter>
    {
        #region Overrides of JsonConverter<Filter>

        /// <inheritdoc />
        public override Filter? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // A JSON null yields a null Filter, and the reader is left on the Null token.
            if (reader.TokenType == JsonTokenType.Null)
            {
                return null;
            }

            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Expected start object");
            }

            // Read check
            reader.Read();

            // Read member name  
            if (reader.TokenType != JsonTokenType.PropertyName)
            {
                throw new JsonException("Expected start object");
            }

            // The object's only property name is the operator.
            var opName = reader.GetString();

            if (opName == null)
            {
                throw new JsonException("Expected op name");
            }

            var filter = new Filter { OperatorForSerialization = opName };

            // Read next
            reader.Read();


            // The token after the operator selects the shape. Null leaves member and value unset,
            // a string is the member alone, and an array carries member then value.
            switch (reader.TokenType)
            {
                case JsonTokenType.Null:
                    break;
                case JsonTokenType.StartArray:
                    // Read optional member name
                    reader.Read();

                    // GetString also returns null for a JSON null, so the array form allows a
                    // missing member, as in [null, 5].
                    filter.MemberForSerialization = reader.GetString();

                    // Read value, should be start object or value
                    reader.Read();

                    // The value is read with the same options, and the reader stops on the value's
                    // last token.
                    filter.ValueForSerialization = JsonSerializer.Deserialize<object>(ref reader, options);

                    // Expect end of array
                    reader.Read();

                    // The array must hold exactly two items: the member and the value.
                    if (reader.TokenType != JsonTokenType.EndArray)
                    {
                        throw new JsonException("Expected end array");
                    }

                    break;
                case JsonTokenType.String:
                    filter.MemberForSerialization = reader.GetString();
                    break;
            }

            // Expect end of member operation object
            reader.Read();

            // The object must hold exactly one operator property.
            if (reader.TokenType != JsonTokenType.EndObject)
            {
                throw new JsonException("Expected end object");
            }

            return filter;
        }

        /// <inheritdoc />
        public override void Write(Utf8JsonWriter writer, Filter? value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }


            writer.WriteStartObject();

            writer.WritePropertyName(value.OperatorForSerialization);

            // For operator "opA" and member "Name", a null value gives {"opA":"Name"}, and the
            // value 3 gives {"opA":["Name",3]}.
            if (value.ValueForSerialization == null)
            {
                // A null member is written as JSON null, which Read's Null case accepts.
                writer.WriteStringValue(value.MemberForSerialization);
            }
            else
            {
                writer.WriteStartArray();

                writer.WriteStringValue(value.MemberForSerialization);

                JsonSerializer.Serialize(writer, value.ValueForSerialization, options);

                writer.WriteEndArray();
            }
            
            writer.WriteEndObject();
        }

        #endregion
    }
}
