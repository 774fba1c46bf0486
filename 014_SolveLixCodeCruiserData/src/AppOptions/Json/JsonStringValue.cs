/*
 * Wraps a string as a property value. ToJsonValue never builds one from null and returns a null
 * value instead.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
    public sealed class JsonStringValue : JsonValue
    {
        public JsonStringValue(string value)
        {
           Value = value;
        }

        public string Value { get; }

        protected override object GetValue()
        {
            return Value;
        }
    }
}
