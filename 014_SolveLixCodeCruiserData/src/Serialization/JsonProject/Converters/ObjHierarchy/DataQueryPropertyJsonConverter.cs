/*
 * Polymorphic converter for DataQueryProperty that tells its two concrete classes apart by which
 * field is present, not by a type tag. Write serializes the runtime class with an options copy
 * that no longer holds this converter.
 */
#nullable enable

using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.DataQueries;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy;

internal sealed class DataQueryPropertyJsonConverter :
    JsonConverter<DataQueryProperty>
{
    /// <summary>
    /// Returns a copy of the options without any DataQueryPropertyJsonConverter; iterating from the
    /// end keeps RemoveAt from skipping entries.
    /// </summary>
    private static JsonSerializerOptions WithoutRecursiveDataQueryPropertyConverters(JsonSerializerOptions source)
    {
        var options = new JsonSerializerOptions(source);

        for (int i = options.Converters.Count - 1; i >= 0; i--)
        {
            if (options.Converters[i] is DataQueryPropertyJsonConverter)
                options.Converters.RemoveAt(i);
        }

        return options;
    }

    public override DataQueryProperty? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
            return null;

        using var doc = JsonDocument.ParseValue(ref reader);

        // "$path" is tested first, so an object carrying both "$path" and "expr" becomes a
        // PathDataQueryProperty; names are matched case-sensitively, so "Expr" is not recognised.
        if (doc.RootElement.TryGetProperty( "$path", out var _ ))
        {
            return JsonSerializer.Deserialize<PathDataQueryProperty>( doc, options );
        }
        else if (doc.RootElement.TryGetProperty( "expr", out var _ ))
        {
            return JsonSerializer.Deserialize<ComputedDataQueryProperty>( doc, options );
        }

        // An object with neither field, for example {}, fails here.
        throw new JsonException("Unable to parse data query property.");
    }

    public override void Write(Utf8JsonWriter writer, DataQueryProperty value, JsonSerializerOptions options)
    {
        var safe = WithoutRecursiveDataQueryPropertyConverters( options );

        switch (value)
        {
            case null:
                writer.WriteNullValue();
                break;

            case PathDataQueryProperty path:
                JsonSerializer.Serialize( writer, path, safe );
                break;

            case ComputedDataQueryProperty computed:
                JsonSerializer.Serialize( writer, computed, safe );
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof( value ));
        }
    }
}
