/*
 * Reads and writes a Filter in member-keyed JSON form: {"member": {"operator": value}}. Read walks
 * the tokens in exactly that order. It fills the member, operator name and value through the
 * Filter serialization properties. The outer object must hold one member and the inner object one
 * operator, and other shapes throw JsonException. Write has no operator names for the null and
 * empty checks. It expresses them as equality or inequality against null or an empty string.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters.Expressions
{
    public sealed class FilterMemberObjJsonConverter : JsonConverter<Filter>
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

            // The single property name of the outer object is taken as the filter's member.
            var memberName = reader.GetString();

            if (memberName == null)
            {
                throw new JsonException("Expected member name");
            }

            var filter = new Filter { MemberForSerialization = memberName };


            // Advances to the member's value, which must be an object holding the operator.
            reader.Read();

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

            // For input {"Price":{"someOp":10}}, the member is "Price", the operator name is
            // "someOp" and the value is 10.
            var opName = reader.GetString();

            if (opName == null)
            {
                throw new JsonException("Expected op name");
            }

            filter.OperatorForSerialization = opName;

            // Read value
            reader.Read();

            // Null is stored directly. Any other value is deserialized as object with the same
            // options, so registered converters apply, and it becomes a JsonElement by default.
            // Deserialize leaves the reader on the value's last token, which is why a single Read
            // follows.
            switch (reader.TokenType)
            {
                case JsonTokenType.Null:
                    filter.ValueForSerialization = null;
                    break;
                case JsonTokenType.StartObject:
                case JsonTokenType.StartArray:
                case JsonTokenType.String:
                case JsonTokenType.Number:
                case JsonTokenType.True:
                case JsonTokenType.False:
                    filter.ValueForSerialization = JsonSerializer.Deserialize<object>(ref reader, options);
                    break;
                default:
                    // Any other token kind in the value position, such as a comment, is rejected.
                    throw new JsonException($"Unexpected token type '{reader.TokenType}'");
            }

            // Expect end of member operation object
            reader.Read();

            // A second operator property in the inner object lands here and throws.
            if (reader.TokenType != JsonTokenType.EndObject)
            {
                throw new JsonException("Expected end object");
            }

            // Expect end of filter object
            reader.Read();

            // Likewise, a second member in the outer object is rejected.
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

            writer.WritePropertyName(value.MemberForSerialization);

            writer.WriteStartObject();


            string opName;
            object? rValue;

            // IsNull, IsEmpty, IsNotNull and IsNotEmpty are written as IsEqualTo or IsNotEqualTo
            // paired with null or "". For example, IsEmpty becomes the IsEqualTo name with value
            // "". Every other operator keeps its stored name and value.
            switch (value.Operator)
            {
                case FilterOperator.IsNull:
                    opName = Filter.OperatorNames.GetOpName(FilterOperator.IsEqualTo);
                    rValue = null;
                    break;
                case FilterOperator.IsEmpty:
                    opName = Filter.OperatorNames.GetOpName(FilterOperator.IsEqualTo);
                    rValue = string.Empty;
                    break;
                case FilterOperator.IsNotNull:
                    opName = Filter.OperatorNames.GetOpName(FilterOperator.IsNotEqualTo);
                    rValue = null;
                    break;
                case FilterOperator.IsNotEmpty:
                    opName = Filter.OperatorNames.GetOpName(FilterOperator.IsNotEqualTo);
                    rValue = string.Empty;
                    break;
                default:
                    opName = value.OperatorForSerialization;
                    rValue = value.ValueForSerialization;
                    break;
            }
            
            writer.WritePropertyName(opName);

            // Null is written explicitly so the operator property always has a value, which Read's
            // Null case accepts.
            if (rValue == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                // Serialized with the same options, so custom value types use their converters.
                JsonSerializer.Serialize(writer, rValue, options);
            }

            // Member op end
            writer.WriteEndObject();
            // Member end
            writer.WriteEndObject();
        }

        #endregion
    }
}
