/*
 * Wraps a JsonObj so that a nested object can be a property value; the converter reads and writes
 * it recursively.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
    public sealed class JsonObjValue : JsonValue
    {
        public JsonObjValue(JsonObj value)
        {
            Value = value;
        }

        public JsonObj Value { get; }

        protected override object GetValue()
        {
            return Value;
        }
    }
}
