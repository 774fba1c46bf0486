/*
 * Polymorphic System.Text.Json converter for DataObjectProperty. Read buffers the value into a
 * JsonDocument, picks a concrete class from an optional "type" field and deserializes into that
 * class with the incoming options. Write pattern-matches the runtime class and serializes it with
 * a copy of the options from which this converter has been removed.
 */
#nullable enable

using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy;

internal sealed class DataObjectPropertyJsonConverter :
    JsonConverter<DataObjectProperty>
{
    /// <summary>
    /// Copies the options and strips every DataObjectPropertyJsonConverter from the copy; walking
    /// the list from the end keeps indices valid after RemoveAt. A new copy is built on every call
    /// to Write.
    /// </summary>
    private static JsonSerializerOptions WithoutRecursiveDataObjectPropertyConverters(JsonSerializerOptions source)
    {
        var options = new JsonSerializerOptions(source);

        for (int i = options.Converters.Count - 1; i >= 0; i--)
        {
            if (options.Converters[i] is DataObjectPropertyJsonConverter)
                options.Converters.RemoveAt(i);
        }

        return options;
    }

    public override DataObjectProperty? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
            return null;

        using var doc = JsonDocument.ParseValue(ref reader);

        // A missing "type" field defaults to Plain, so an object without it, such as {}, is read
        // as a PlainDataObjectProperty.
        DataObjectPropertyType type = DataObjectPropertyType.Plain;

        if (doc.RootElement.TryGetProperty( "type", out var hasType ))
        {
            var nt = hasType.GetString();

            // Matching ignores case, so "navtochild" selects NavToChild; an unknown name, or a
            // JSON null that yields a null string, raises JsonException, while a non-string value
            // makes GetString throw InvalidOperationException instead.
            if (!Enum.TryParse<DataObjectPropertyType>( nt, ignoreCase: true, out type ))
                throw new JsonException( $"Cannot parse DataObjectProperty type '{hasType}'" );
        }

        switch (type)
        {
            case DataObjectPropertyType.Plain:
                {
                    return JsonSerializer.Deserialize<PlainDataObjectProperty>( doc, options );
                }

            case DataObjectPropertyType.External:
                {
                    return JsonSerializer.Deserialize<PlainExternalSourceDataObjectProperty>( doc, options );
                }

            case DataObjectPropertyType.NavToParent:
                {
                    return JsonSerializer.Deserialize<NavigationToParentDataObjectProperty>( doc, options );
                }

            case DataObjectPropertyType.NavToChild:
                {
                    return JsonSerializer.Deserialize<NavigationToChildDataObjectProperty>( doc, options );
                }

            // Reached only by enum values with no case here, such as a numeric string that
            // Enum.TryParse accepts but that matches no listed member.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void Write(Utf8JsonWriter writer, DataObjectProperty value, JsonSerializerOptions options)
    {
        var safe = WithoutRecursiveDataObjectPropertyConverters( options );

        // Runtime-type dispatch: null writes JSON null, and any derived class other than these
        // four throws ArgumentOutOfRangeException.
        switch (value)
        {
            case null:
                writer.WriteNullValue();
                break;

            case NavigationToChildDataObjectProperty navToChild:
                JsonSerializer.Serialize( writer, navToChild, safe );
                break;

            case NavigationToParentDataObjectProperty navToParent:
                JsonSerializer.Serialize( writer, navToParent, safe );
                break;

            case PlainDataObjectProperty plain:
                JsonSerializer.Serialize( writer, plain, safe );
                break;

            case PlainExternalSourceDataObjectProperty extPlain:
                JsonSerializer.Serialize( writer, extPlain, safe );
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof( value ));
        }
    }
}
