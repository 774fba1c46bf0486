using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.Common.Serialization
{
    /// <summary>
    /// Keeps a string property in a side file next to the current file (named by nameSuffix and
    /// fileExtension) and writes null in its place. Without side-file support the text stays inline.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public abstract class SeparateFileStringJsonConverterAttribute : JsonConverterAttribute
    {
        protected SeparateFileStringJsonConverterAttribute(string nameSuffix, string fileExtension)
        {
            NameSuffix = nameSuffix;
            FileExtension = fileExtension;
        }

        public string NameSuffix { get; }

        public string FileExtension { get; }

        public override JsonConverter CreateConverter(Type typeToConvert) => new Converter(NameSuffix, FileExtension);

        private sealed class Converter(string nameSuffix, string fileExtension) : JsonConverter<string>
        {
            /// <summary>
            /// Without this, the serializer handles null tokens itself and Read never loads the
            /// side file.
            /// </summary>
            public override bool HandleNull => true;

            public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                // Text stored inline is returned as is, even when side files are supported.
                if (reader.TokenType == JsonTokenType.String)
                    return reader.GetString();
                var context = TryGetContext(options);
                // A null token means the text lives in the side file; when no context supports
                // side files, the result is null.
                return context is { WriteToSeparateFileSupported: true } ? context.Load(nameSuffix, fileExtension) : null;
            }

            public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
            {
                var context = TryGetContext(options);
                if (value != null && context is { WriteToSeparateFileSupported: true })
                {
                    context.Save(nameSuffix, fileExtension, value);
                    // The null placeholder is what later tells Read to load the side file.
                    writer.WriteNullValue();
                    return;
                }
                if (value == null) writer.WriteNullValue();
                else writer.WriteStringValue(value);
            }

            private static ICurrentFileSerializationContext TryGetContext(JsonSerializerOptions options)
            {
                try
                {
                    return options.GetSerializationContext<ICurrentFileSerializationContext>();
                }
                catch (InvalidOperationException)
                {
                    // When no context is attached, side files count as unsupported, so the text is
                    // written inline.
                    return null;
                }
            }
        }
    }
}
