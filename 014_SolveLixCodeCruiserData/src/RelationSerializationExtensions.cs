using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;

using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.Common;

using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data;

/// <summary>
/// Serialization helpers for relation fields (key/value pairs between a parent field and child field name).
/// </summary>
public static class RelationSerializationExtensions
{
    /// <summary>
    /// Converts a collection of relation fields into a dictionary mapping parent field name to child field name. Returns null if no valid relations.
    /// </summary>
    /// <typeparam name="T">Relation field type.</typeparam>
    /// <param name="fields">Relation fields.</param>
    /// <returns>Dictionary of relation mappings or null.</returns>
    public static Dictionary<string, string> SerializeRelationFields<T>(this IReadOnlyList<ISerializationRelationField<T>> fields)
        where T : INamedObject
    {
        if (fields is null || fields.Count == 0)
        {
            return null;
        }

        // Entries with a null side or a blank name are dropped silently rather than failing
        // serialization.
        var valid = fields.Where(f => f is not null && f.ParentField is not null && f.ChildField is not null
            && !string.IsNullOrWhiteSpace(f.ParentField.Name)
            && !string.IsNullOrWhiteSpace(f.ChildField.Name)).ToList();

        if (valid.Count == 0)
        {
            return null;
        }

        // Last duplicate parent field name wins.
        return valid
            .GroupBy(f => f.ParentField.Name, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.Last().ChildField.Name, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Deserializes a relation field from a key/value pair, resolving parent and child fields using provided resolver functions.
    /// </summary>
    /// <typeparam name="T">Relation field type.</typeparam>
    /// <typeparam name="TField">Underlying INamedObject field type.</typeparam>
    /// <param name="field">The relation field key/value pair. key; parent field name in the 'parent' model. value; the name of the child field</param>
    /// <param name="parentSearch">Resolver for the parent field referenced by key.</param>
    /// <param name="childSearch">Resolver for the child field referenced by value.</param>
    /// <returns>Constructed relation field instance.</returns> 
    private static T DeserializeRelationField<T, TField>(KeyValuePair<string, string> field,
                                                 Func<string, TField> parentSearch,
                                                 Func<string, TField> childSearch)
        where T : ISerializationRelationField<TField>, new()
        where TField : INamedObject
    {
        // The key is trimmed before lookup, so " Id " resolves as "Id". An empty key is still
        // passed to parentSearch unchanged.
        var parentName = field.Key.Trim();
        var childField = field.Value?.Trim();

        // A blank or null child name throws, but the parent lookup is never validated here.
        // Whatever the resolvers return, including null, is stored as-is.
        if (childField is null || string.IsNullOrEmpty(childField))
        {
            throw new JsonException($"Invalid relation field: {field.Key}={field.Value}");
        }

        var parentField = parentSearch(parentName);
        var child = childSearch(childField);

        return new T
        {
            ParentField = parentField,
            ChildField = child
        };
    }

    /// <summary>
    /// Populates a collection of relation fields from a deserialized json item (JsonElement). Silent no-op for null.
    /// </summary>
    /// <typeparam name="T">Relation field type.</typeparam>
    /// <typeparam name="TField">Underlying field type.</typeparam>
    /// <param name="fields">Target relation field collection.</param>
    /// <param name="value">Deserialized JsonElement.</param>
    /// <param name="parentSearch">Resolver for parent names.</param>
    /// <param name="childSearch">Resolver for child names.</param>
    /// <exception cref="JsonException">Thrown when json structure is unrecognized.</exception>
    public static void DeserializeFields<T, TField>(this IList<T> fields, object value,
        Func<string, TField> parentSearch,
        Func<string, TField> childSearch)
        where T : ISerializationRelationField<TField>, new()
        where TField : INamedObject
    {
        switch (value)
        {
            case null:
                return;
            case JsonElement elem:
                // ReadFields is lazy, and the loop enumerates it fully here. A JsonException on a
                // later pair can therefore leave earlier pairs already added to fields.
                foreach (var field in ReadFields<T, TField>(elem, parentSearch, childSearch))
                    fields.Add(field);
                return;
            default:
                throw new JsonException($"Invalid relation field: {value}");
        }
    }

    /// <summary>
    /// Internal helper enumerating relation fields from a JSON element (object map, or kind null/undefined). Separated
    /// to simplify error handling and provide a single enumeration path.
    /// </summary>
    private static IEnumerable<T> ReadFields<T, TField>(JsonElement json,
        Func<string, TField> parentSearch,
        Func<string, TField> childSearch)
        where T : ISerializationRelationField<TField>, new()
        where TField : INamedObject
    {
        switch (json.ValueKind)
        {
            case JsonValueKind.Null:
            case JsonValueKind.Undefined:
                break;

            case JsonValueKind.Object:
                // Deserializing the object throws if any value is not a JSON string or null, so a
                // numeric child field is rejected.
                var map = JsonSerializer.Deserialize<Dictionary<string, string>>(json);
                if (map is null) break;

                foreach (var kv in map)
                {
                    yield return DeserializeRelationField<T, TField>(kv, parentSearch, childSearch);
                }
                break;

            default:
                // Arrays and scalars are rejected; only an object map or null is a valid relation
                // block.
                throw new JsonException($"Invalid relation field: {json.ValueKind}");
        }
    }
}
