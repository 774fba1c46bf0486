/*
 * Writes a data type handle to JSON as its string serialization name and reads it back through the
 * type manager held in the options' data-type serialization context. A lookup that returns an
 * empty handle or throws InvalidOperationException becomes a JsonException. That exception names
 * the handle and, when a file context can be obtained, the file being read.
 */
using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Common.Serialization;

namespace SolveLix.DatatypeSystem.Contracts.Serialization
{
    public sealed class DataTypeHandleJsonConverter : JsonConverter<DataTypeHandle>
    {
        public override DataTypeHandle Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var typeHandleStr = reader.GetString();
            var context = options.GetSerializationContext<IDataTypesSerializationContext>();

            try
            {
                var datatypeHandle = context.TypeManager.GetDataTypeHandleBySerializationName(typeHandleStr);
                // An empty handle means the name is unknown. The JsonException thrown here is not
                // caught by the handler below, so it propagates unchanged.
                if (datatypeHandle.IsEmpty)
                    throw CreateUnknownHandleJsonException(typeHandleStr, options, null);

                return datatypeHandle;
            }
            catch (InvalidOperationException ex)
            {
                // Lookup failures are rewrapped as JsonException, and the original exception is
                // kept as the inner exception.
                throw CreateUnknownHandleJsonException(typeHandleStr, options, ex);
            }
        }

        private static JsonException CreateUnknownHandleJsonException(string typeHandleStr, JsonSerializerOptions options, Exception? inner)
        {
            var currentFile = TryGetCurrentFile(options);

            // For example, name 'foo' with no file context gives "Unknown datatype handle 'foo'".
            // When a file path is available, the path is appended.
            var message = string.IsNullOrWhiteSpace(currentFile)
                ? $"Unknown datatype handle '{typeHandleStr}'"
                : $"Unknown datatype handle '{typeHandleStr}' in file '{currentFile}'";

            return new JsonException(message, inner);
        }

        private static string? TryGetCurrentFile(JsonSerializerOptions options)
        {
            try
            {
                // Any failure to obtain this context is swallowed, so the only effect is that the
                // message omits the file.
                var fileContext = options.GetSerializationContext<ICurrentFileSerializationContext>();
                return fileContext?.CurrentFilePath;
            }
            catch
            {
                return null;
            }
        }
        public override void Write(Utf8JsonWriter writer, DataTypeHandle value, JsonSerializerOptions options)
        {
            var context = options.GetSerializationContext<IDataTypesSerializationContext>();
            writer.WriteStringValue(value.GetSerializationName(context.TypeManager));
        }
    }
}
