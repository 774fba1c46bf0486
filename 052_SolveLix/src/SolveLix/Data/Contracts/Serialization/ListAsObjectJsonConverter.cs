/*
 * Serializes a List<T> as a JSON object rather than an array: each item's key becomes a property
 * name and the item becomes its value. Write asks NameHelper for a name not yet in the set of
 * emitted keys and passes CombineIndexedKey so repeated keys can take indexed forms. Read strips
 * any trailing "__(n)" suffix again and hands the bare key back to the item through SetItemKey.
 * Items with no key are written under a placeholder prefix, which reading turns back into null.
 * The attribute lets a property select this converter by giving its item type.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

using SolveLix.Common;

namespace SolveLix.Data.Contracts.Serialization;

public sealed class ListAsObjectJsonConverter<T> : JsonConverter<List<T>> where T : IListAsObjectItem
{
    private const string EmptyKeyPrefix = "____no_name";
    
    public override List<T> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var result = new List<T>();
        
        if (reader.TokenType != JsonTokenType.StartObject)
            throw new JsonException($"Expected {nameof(JsonTokenType.StartObject)} token");

        while (reader.Read())
        {
            if (reader.TokenType == JsonTokenType.EndObject)
                break;
            if (reader.TokenType != JsonTokenType.PropertyName)
                throw new JsonException($"Expected {nameof(JsonTokenType.PropertyName)} token");
            
            var key = reader.GetString();
            if (key == null || string.IsNullOrEmpty(key))
                throw new JsonException($"Expected Not empty string");

            // Moves from the property name to its value token before the value is deserialized.
            reader.Read();
            // A JSON null yields a null item, so an item built from an empty object takes its
            // place and SetItemKey can still be called.
            var value = JsonSerializer.Deserialize<T>(ref reader, options) ?? JsonSerializer.Deserialize<T>("{}", options)!;
            // The parsed index is discarded, so list order follows the order of the properties in
            // the JSON.
            var partKey = ListAsObjectJsonConverterHelper.GetKeyAndIndexFromJsonKey(key, out _);
            if (partKey == EmptyKeyPrefix) partKey = null;
            value.SetItemKey(partKey);
            
            result.Add(value);
        }

        return result;
    }

    public override void Write(Utf8JsonWriter writer, List<T> value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        // Holds the keys already written to this object so that a repeated key gets a distinct
        // name.
        var generatedSet = new HashSet<string>();
        foreach (var item in value)
        {
            var partKey = item.GetItemKey() ?? EmptyKeyPrefix;
            var uniqueKey = NameHelper.GenerateUniqueName(generatedSet, partKey, true, ListAsObjectJsonConverterHelper.CombineIndexedKey);
            generatedSet.Add(uniqueKey);
            writer.WritePropertyName(uniqueKey);
            JsonSerializer.Serialize(writer, item, options);
        }
        writer.WriteEndObject();
    }
}

internal static class ListAsObjectJsonConverterHelper
{
    /// <summary>
    /// A greedy first group anchored at the end splits on the last suffix, so "x__(1)__(2)" yields
    /// key "x__(1)" and index 2.
    /// </summary>
    private static readonly Regex Regex = new Regex(@"^(.+)__\((\d+)\)$", RegexOptions.RightToLeft | RegexOptions.Compiled);
    
    public static string CombineIndexedKey(string suffix, int index) => $"{suffix}__({index})";
    
    public static string GetKeyAndIndexFromJsonKey(string jsonKey, out int index)
    {
        // Trailing whitespace is trimmed only for matching; when nothing matches, the untrimmed
        // key is returned with index 0.
        var match = Regex.Match(jsonKey.TrimEnd());
        if (match.Success)
        {
            index = int.Parse(match.Groups[2].Value);
            return match.Groups[1].Value;
        }

        index = 0;
        return jsonKey;
    }
}

public sealed class ListAsObjectJsonConverterAttribute : JsonConverterAttribute
{
    /// <summary>
    /// Closes the open generic converter over the item type; a type that does not implement
    /// IListAsObjectItem makes MakeGenericType throw.
    /// </summary>
    public ListAsObjectJsonConverterAttribute(Type itemType) : base(typeof(ListAsObjectJsonConverter<>).MakeGenericType(itemType))
    {
    }
}
