#nullable enable

using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.Common.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy;

/// <summary>
/// Writes an input value in the form its reader resolves after loading: a constant as its raw
/// value (read back as <see cref="ConstantInputValue.Json"/>, typed once the member's data type
/// is known), a region link as its "type" with the region and field names (read back as
/// <see cref="RegionLinkInputValue.Json"/>, resolved against the screen), a context link as its
/// "type" with the context and property names (read back against the module's global contexts,
/// which are read before wizards and screens).
/// </summary>
internal sealed class InputValueJsonConverter : JsonConverter<IInputValue>
{
    private static readonly RawConstantInputValueJsonConverter ConstantConverter = new();

    public override IInputValue? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
            return null;

        using var doc = JsonDocument.ParseValue(ref reader);
        var element = doc.RootElement;
        if (element.ValueKind != JsonValueKind.Object)
            return new ConstantInputValue.Json(element.Clone());

        var typeString = element.TryGetProperty("type", out var typeElement) ? typeElement.GetString() : null;
        if (!Enum.TryParse(typeString, ignoreCase: true, out InputValueType type) || type is not (InputValueType.RegionLink or InputValueType.ContextLink))
            throw new JsonException($"Cannot parse input value type '{typeString}'");

        if (type == InputValueType.ContextLink)
        {
            var context = options.GetSerializationContext<IModuleSerializationContext>().GetTreeItem<GlobalContext>(GetString(element, "context"));
            var propertyName = GetString(element, "property");
            return new GlobalContextLinkInputValue(context, context?.Properties.FirstOrDefault(p => p.Name == propertyName));
        }

        return new RegionLinkInputValue.Json(GetString(element, "region"), GetString(element, "field"));
    }

    public override void Write(Utf8JsonWriter writer, IInputValue value, JsonSerializerOptions options)
    {
        switch (value)
        {
            case null:
            case DefaultInputValue:
                writer.WriteNullValue();
                break;

            case ConstantInputValue constant:
                ConstantConverter.Write(writer, constant, options);
                break;

            case RegionLinkInputValue link:
                writer.WriteStartObject();
                writer.WriteString("type", nameof(InputValueType.RegionLink));
                if (link.Region != null)
                    writer.WriteString("region", link.Region.Name);
                if (link.Field != null)
                    writer.WriteString("field", link.Field.Name);
                writer.WriteEndObject();
                break;

            case GlobalContextLinkInputValue link:
                writer.WriteStartObject();
                writer.WriteString("type", nameof(InputValueType.ContextLink));
                writer.WriteString("context", link.Context.Name);
                writer.WriteString("property", link.Property.Name);
                writer.WriteEndObject();
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(value));
        }
    }

    private static string? GetString(JsonElement element, string name) =>
        element.TryGetProperty(name, out var property) ? property.GetString() : null;
}
