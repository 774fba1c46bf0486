/*
 * Converts one enum type to and from JSON strings. Names of the defined values are encoded once at
 * construction, through the options' naming policy when one is set. Write finds the value's index
 * in that table, and Read parses case-insensitively without the policy.
 */
using System;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Text.Encodings.Web;

namespace BusinessFramework.Contracts.Serialization
{
    public class JsonEnumConverterInner<T> : JsonConverter<T>
    {
        private readonly JsonEncodedText[] _encodedText;
        private readonly Array _values;

        public JsonEnumConverterInner(JsonSerializerOptions options)
        {
            Array values = Enum.GetValues(typeof(T));
            _values = values;
            int valLen = values.Length;
            _encodedText = new JsonEncodedText[valLen];


            for (int i = 0; i < valLen; i++)
            {

                if (options.PropertyNamingPolicy != null)
                {
                    _encodedText[i] = JsonEncodedText.Encode(options.PropertyNamingPolicy.ConvertName(
                        values.GetValue(i)!.ToString() ?? string.Empty));
                }
                else 
                {
                    _encodedText[i] = JsonEncodedText.Encode(values.GetValue(i)!.ToString() ?? string.Empty);
                }

            }
        }

        public override T Read(
          ref Utf8JsonReader reader,
          Type typeToConvert,
          JsonSerializerOptions options)
        {
            string? enumString = reader.GetString();
            // With a camelCase policy, MainToolbar is written as mainToolbar yet still reads back,
            // since case is ignored; a null or unknown string throws JsonException.
            bool found = Enum.TryParse(typeof(T), enumString, true, out object? enumValue);
            if (!found)
                throw new JsonException();
            return (T)enumValue!;
        }

        public override void Write(
          Utf8JsonWriter writer,
          T value,
          JsonSerializerOptions options)
        {
            // An undefined combination such as Context | Toolbar gives index -1 and is written as
            // "Context, Toolbar", without the naming policy.
            int index = Array.IndexOf(_values, value);
            writer.WriteStringValue(index >= 0 ? _encodedText[index] : JsonEncodedText.Encode(value?.ToString() ?? string.Empty));
        }
    }
}
