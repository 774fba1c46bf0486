/*
 * Converter for IScreenItem that has no type tag and infers the concrete class from the fields the
 * JSON object carries. Read tries its probes in a fixed order, so the first matching field wins,
 * and throws when none match. Write pattern-matches the runtime class and serializes it with the
 * same options it received, without removing this converter.
 */
#nullable enable

using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy;

internal sealed class ScreenItemContractJsonConverter :
    JsonConverter<IScreenItem>
{
    /// <summary>
    /// Compared case-insensitively against a content wrapper's "name" to tell SplitPanel2 from
    /// SplitPanel1.
    /// </summary>
    private const string Panel2DefaultName = "Panel2";

    public override IScreenItem? Read(
        ref Utf8JsonReader reader,
        System.Type typeToConvert,
        JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
            return null;

        // The whole value is buffered so that several property probes can run before a type is
        // chosen; ParseValue also advances the reader past the value.
        using var doc = JsonDocument.ParseValue(ref reader);

        // Determine concrete type by shape
        // BlockRegion: has "block"
        if (doc.RootElement.TryGetProperty( "block", out var _ ))
            return JsonSerializer.Deserialize<BlockRegion>( doc, options );

        // TabLayout: has "tabs"
        if (doc.RootElement.TryGetProperty( "tabs", out var _ ))
            return JsonSerializer.Deserialize<TabLayout>( doc, options );

        // SplitContainer has panel1
        if (doc.RootElement.TryGetProperty( "panel1", out var _ ))
            return JsonSerializer.Deserialize<SplitContainer>( doc, options );

        // Tab has "content" (directly, not inside a wrapper)
        if (doc.RootElement.TryGetProperty( "content", out var _ ))
        {
            // Inside the "content" branch order decides: "caption" is checked before the screen
            // fields, so an object with "content", "caption" and "title" becomes a Tab, not a
            // Screen.
            if (doc.RootElement.TryGetProperty( "caption", out var _ ))
            {
                return JsonSerializer.Deserialize<Tab>( doc, options );
            }

            // Screen
            if (doc.RootElement.TryGetProperty( "title", out var _ ) ||
                doc.RootElement.TryGetProperty( "relations", out var _ ) ||
                doc.RootElement.TryGetProperty( "params", out var _ ) ||
                doc.RootElement.TryGetProperty( "actions", out var _ ))
            {
                return JsonSerializer.Deserialize<Screen>( doc, options );
            }

            // Otherwise it's a split panel content wrapper
            if (doc.RootElement.TryGetProperty( "name", out var _ )
                && doc.RootElement.TryGetProperty( "name", out var nameProp )
                && nameProp.ValueKind == JsonValueKind.String
                && string.Equals( nameProp.GetString(), Panel2DefaultName, System.StringComparison.OrdinalIgnoreCase ))
                return JsonSerializer.Deserialize<SplitPanel2>( doc, options );

            return JsonSerializer.Deserialize<SplitPanel1>( doc, options );
        }

        // GridLayout has columns/rows
        bool hasColumns = doc.RootElement.TryGetProperty( "columns", out var _ );
        bool hasRows = doc.RootElement.TryGetProperty( "rows", out var _ );

        // Checked only after every "content" case, so an object with "content" never reaches here.
        // A grid needs "itemsAppearance" or both "columns" and "rows"; "columns" alone, for
        // instance, ends in the JsonException below.
        if (doc.RootElement.TryGetProperty( "itemsAppearance", out var _ ) || (hasColumns && hasRows))
        {
            return JsonSerializer.Deserialize<GridLayout>( doc, options );
        }

        throw new JsonException( $"Unknown screen item. {doc.ToString()}");
    }

    /// <summary>
    /// Cases are tried top to bottom, so if one of these classes derived from another the earlier
    /// case would take it; null writes JSON null, and any unlisted class throws JsonException.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, IScreenItem? value, JsonSerializerOptions options)
    {
        //   Important: serialize using the concrete runtime type, so that property names are preserved.

        switch (value)
        {
            case null: 
                writer.WriteNullValue();
                break;
            case BlockRegion br: 
                JsonSerializer.Serialize( writer, br, options );
                break;
            case TabLayout tl: 
                JsonSerializer.Serialize( writer, tl, options );
                break;
            case SplitContainer sc: 
                JsonSerializer.Serialize( writer, sc, options );
                break;
            case GridLayout gl: 
                JsonSerializer.Serialize( writer, gl, options );
                break;
            case Tab sh: 
                JsonSerializer.Serialize( writer, sh, options );
                break;
            case SplitPanel1 sp1: 
                JsonSerializer.Serialize( writer, sp1, options );
                break;
            case SplitPanel2 sp2: 
                JsonSerializer.Serialize( writer, sp2, options );
                break;
            case Screen screen:
                JsonSerializer.Serialize( writer, screen, options );
                break;
            default:
                throw new JsonException( $"Unsupported screen item type for JSON serialization: {value?.GetType().FullName ?? "null"}"
                );
        }
    }
}
