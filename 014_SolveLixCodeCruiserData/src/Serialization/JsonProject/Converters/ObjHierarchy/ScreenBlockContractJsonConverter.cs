/*
 * Polymorphic converter for IScreenBlock driven by a required "type" field. Read buffers the JSON
 * into a JsonDocument, turns the case-insensitive name into a ScreenBlockType and deserializes
 * into the grid, details, chart or dashboard block class with the incoming options. Write returns
 * early on null, then serializes the runtime class with an options copy that lacks this converter.
 */
#nullable enable

using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy;

internal sealed class ScreenBlockContractJsonConverter :
    JsonConverter<IScreenBlock>
{
    /// <summary>
    /// Builds a fresh copy of the options and drops every ScreenBlockContractJsonConverter, walking
    /// from the end so removals do not shift entries not yet visited.
    /// </summary>
    private static JsonSerializerOptions WithoutRecursiveScreenBlockConverters(JsonSerializerOptions source)
    {
        var options = new JsonSerializerOptions(source);

        for (int i = options.Converters.Count - 1; i >= 0; i--)
        {
            if (options.Converters[i] is ScreenBlockContractJsonConverter)
                options.Converters.RemoveAt(i);
        }

        return options;
    }

    public override IScreenBlock? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
            return null;

        using var doc = JsonDocument.ParseValue(ref reader);

        ScreenBlockType type;

        // A missing "type" and an unparsable name both end in JsonException; "grid" or "GRID" both
        // select Grid.
        if (doc.RootElement.TryGetProperty( "type", out var hasType )) 
        {
            var nt = hasType.GetString();

            if (!Enum.TryParse<ScreenBlockType>( nt, ignoreCase: true, out type ))
                throw new JsonException( $"Cannot parse IScreenBlock type '{hasType}'" );
        }
        else
        {
            throw new JsonException( "Cannot parse IScreenBlock type. Missed property 'type'");
        }

        switch (type)
        {
            case ScreenBlockType.Grid:
            {
                return JsonSerializer.Deserialize<GridScreenBlock>( doc, options );
            }
            case ScreenBlockType.Details:
            {
                return JsonSerializer.Deserialize<DetailsScreenBlock>( doc, options );
            }
            case ScreenBlockType.Chart:
            {
                return JsonSerializer.Deserialize<ChartScreenBlock>( doc, options );
            }
            case ScreenBlockType.Dashboard:
            {
                return JsonSerializer.Deserialize<DashboardScreenBlock>( doc, options );
            }

            // None parses successfully but names no block class, so it is rejected here with
            // ArgumentOutOfRangeException rather than JsonException; a caller catching only
            // JsonException will not catch it.
            case ScreenBlockType.None:
                throw new ArgumentOutOfRangeException();
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void Write(Utf8JsonWriter writer, IScreenBlock value, JsonSerializerOptions options)
    {
        // Null is handled before the options copy is built, so writing null allocates no options.
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        var safe = WithoutRecursiveScreenBlockConverters( options );

        // Dispatch on the runtime class; any other IScreenBlock implementation throws
        // ArgumentOutOfRangeException.
        switch (value)
        {
            case GridScreenBlock gb:
                JsonSerializer.Serialize( writer, gb, safe );
                break;

            case DetailsScreenBlock db:
                JsonSerializer.Serialize( writer, db, safe );
                break;

            case ChartScreenBlock cb:
                JsonSerializer.Serialize( writer, cb, safe );
                break;

            case DashboardScreenBlock cb:
                JsonSerializer.Serialize( writer, cb, safe );
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof( value ));
        }
    }
}
