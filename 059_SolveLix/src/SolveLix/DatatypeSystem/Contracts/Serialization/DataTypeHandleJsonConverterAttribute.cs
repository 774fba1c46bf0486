/*
 * Applies DataTypeHandleJsonConverter wherever it is placed, so handles there serialize as
 * serialization names.
 */
using System.Text.Json.Serialization;

namespace SolveLix.DatatypeSystem.Contracts.Serialization
{
    public sealed class DataTypeHandleJsonConverterAttribute : JsonConverterAttribute
    {
        public DataTypeHandleJsonConverterAttribute() : base(typeof(DataTypeHandleJsonConverter)) { }
    }
}
