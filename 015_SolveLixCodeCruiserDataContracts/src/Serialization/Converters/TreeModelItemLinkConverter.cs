/*
 * Stores a reference to a named tree item as just its Name string and resolves it back on read
 * through the IModuleSerializationContext held in the serializer options.
 * TreeModelItemLinkJsonConverterAttribute<T> binds this converter, and each link attribute in this
 * namespace closes it over one item interface.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Common.Serialization;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

public sealed class TreeModelItemLinkConverter<T> :
    JsonConverter<T> where T : INamedObject
{
    public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Links are written only as bare names, so objects, numbers and JSON null are all rejected
        // here.
        if (reader.TokenType != JsonTokenType.String)
            throw new JsonException("Expected a string to deserialize TreeItemModelLink.");

        var itemName = reader.GetString()!;
        // A context must already be registered on these options, for example through AddContext;
        // GetTreeItem performs the lookup by name.
        return options.GetSerializationContext<IModuleSerializationContext>()
            .GetTreeItem<T>(itemName);
    }

    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value.Name);
    }
}
public abstract class TreeModelItemLinkJsonConverterAttribute<T> :
    JsonConverterAttribute where T : INamedObject
{
    protected TreeModelItemLinkJsonConverterAttribute() :
        base(typeof(TreeModelItemLinkConverter<T>))
    {
    }
}
