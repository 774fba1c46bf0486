/*
 * Flattens an object's database key mappings into one list of name/Guid pairs, and rebuilds them
 * on load. GetDbMappings yields the object's own Guid under "id", then any ISecured security
 * mappings under the "$." prefix, then any IAdditionalDbMapping entries under ".". SetDbMappings
 * reverses this by using GetGroupedMappings to filter each prefix back out and strip it. The two
 * prefixes cannot collide, because a key such as "$.owner" does not start with ".", so the order
 * of the two blocks in SetDbMappings does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Serialization;

internal static class DbMappingExtensions
{
    private const string Id = "id";
    private const string Security = "$.";
    private const string Additional = ".";

    public static string CombinePath(string part1, string part2)
    {
        return part1 + part2;
    }

    public static IEnumerable<KeyValuePair<string, Guid>> GetDbMappings<T>(this T obj) where T : class, IDbMappedObject
    {
        yield return new KeyValuePair<string, Guid>(Id, obj.Guid);

        if (obj is ISecured secured)
        {
            foreach (var mapping in secured.Security.GetAdditionalDbMappings())
            {
                yield return new KeyValuePair<string, Guid>(CombinePath(Security, mapping.Key), mapping.Value);
            }
        }

        if (obj is IAdditionalDbMapping additional)
        {
            foreach (var mapping in additional.GetAdditionalDbMappings())
            {
                yield return new KeyValuePair<string, Guid>(CombinePath(Additional, mapping.Key), mapping.Value);
            }
        }
    }

    public static void SetDbMappings<T>(this T obj, List<KeyValuePair<string, Guid>> mappings) where T : class, IDbMappedObject
    {
        // A list without an "id" entry gives the object a fresh Guid instead of failing.
        obj.Guid = mappings.GetDbMappingOrNewGuid(Id);

        if (obj is IAdditionalDbMapping additional)
        {
            var additionalMappings = mappings.GetGroupedMappings(Additional);
            additional.SetAdditionalDbMappings(additionalMappings);
        }

        if (obj is ISecured secured)
        {
            var securityMappings = mappings.GetGroupedMappings(Security);
            secured.Security.SetAdditionalDbMappings(securityMappings);
        }
    }

    public static List<KeyValuePair<string, Guid>> GetGroupedMappings(this List<KeyValuePair<string, Guid>> mappings, string groupName)
    {
        // Filters by prefix and removes it. For example, with group "$." the pair "$.owner" comes
        // back as "owner", and keys without the prefix, including "id", are dropped.
        return mappings
            .Where(m => m.Key.StartsWith(groupName))
            .Select(m => new KeyValuePair<string, Guid>(m.Key.Substring(groupName.Length), m.Value))
            .ToList();
    }

    public static Guid GetDbMappingOrNewGuid(this List<KeyValuePair<string, Guid>> mappings, string key)
    {
        // KeyValuePair is a struct, so a missing key yields the default pair whose Key is null,
        // and that null is how absence is detected.
        var mapping = mappings.FirstOrDefault(x => x.Key == key);
        return mapping.Key != null ? mapping.Value : Guid.NewGuid();
    }
}
