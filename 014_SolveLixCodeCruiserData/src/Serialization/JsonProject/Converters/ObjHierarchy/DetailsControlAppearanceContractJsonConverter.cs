/*
 * Polymorphic converter for IDetailsControlAppearance keyed on a mandatory "type" field. Read
 * parses the value into a JsonDocument, maps the case-insensitive type name to one of two concrete
 * appearance classes and deserializes with the incoming options. Write serializes the runtime
 * class using an options copy stripped of this converter.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy;

internal sealed class DetailsControlAppearanceContractJsonConverter :
    JsonConverter<IDetailsControlAppearance>
{
    /// <summary>
    /// Copy of the options minus any DetailsControlAppearanceContractJsonConverter, removed back to
    /// front so indices stay valid.
    /// </summary>
    private static JsonSerializerOptions WithoutRecursiveAppearanceConverters(JsonSerializerOptions source)
    {
        var options = new JsonSerializerOptions(source);

        for (int i = options.Converters.Count - 1; i >= 0; i--)
        {
            if (options.Converters[i] is DetailsControlAppearanceContractJsonConverter)
                options.Converters.RemoveAt(i);
        }

        return options;
    }

    public override IDetailsControlAppearance? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
            return null;

        using var doc = JsonDocument.ParseValue(ref reader);

        DetailsControlAppearanceType type;

        // Unlike DataObjectPropertyJsonConverter there is no default: a missing "type" is a
        // JsonException, as is a name that Enum.TryParse rejects.
        if (doc.RootElement.TryGetProperty( "type", out var hasType ))
        {
            var nt = hasType.GetString();

            if (!Enum.TryParse<DetailsControlAppearanceType>( nt, ignoreCase: true, out type ))
                throw new JsonException( $"Cannot parse IDetailsControlAppearance type '{hasType}'" );
        }
        else
        {
            throw new JsonException( "Cannot parse IDetailsControlAppearance type. Missed property 'type'");
        }


        switch (type)
        {
            // StandAlone and StandAloneLabel both map to ControlLabelStandAloneAppearance, so the
            // two names are interchangeable on read.
            case DetailsControlAppearanceType.StandAlone:
            case DetailsControlAppearanceType.StandAloneLabel:
            {
                return JsonSerializer.Deserialize<ControlLabelStandAloneAppearance>( doc, options );
            }
            case DetailsControlAppearanceType.OnTop:
            {
                return JsonSerializer.Deserialize<ControlLabelOnTopAppearance>( doc, options );
            }
            // Reached by parsed values outside the listed cases, for example a numeric string with
            // no matching member.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void Write(Utf8JsonWriter writer, IDetailsControlAppearance value, JsonSerializerOptions options)
    {
        var safe = WithoutRecursiveAppearanceConverters( options );

        // A null value writes JSON null; any other implementation of the interface throws.
        switch (value)
        {
            case null:
                writer.WriteNullValue();
                break;

            case ControlLabelOnTopAppearance cl:
                JsonSerializer.Serialize( writer, cl, safe );
                break;

            case ControlLabelStandAloneAppearance cp:
                JsonSerializer.Serialize( writer, cp, safe );
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof( value ));
        }
    }
}
