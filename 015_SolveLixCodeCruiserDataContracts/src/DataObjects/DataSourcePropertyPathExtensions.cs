/*
 * Renders a chain of data object properties as names for select-many mode by splitting the chain
 * at its last collection navigation. The run of properties after the last
 * NavigationChildCollection stays separate, while everything up to and including that collection
 * is merged with underscores. The selector picks the text for each property and defaults to its
 * Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects;

public static class DataSourcePropertyPathExtensions
{
    /// <summary>
    /// This method is used in generation of domain entities, for many side in select many mode!
    /// </summary>
    public static IEnumerable<string> ToSelectManyModeParts(
        this IEnumerable<IDataObjectProperty> path,
        Func<IDataObjectProperty, string> selector = null)
    {
        if (path == null)
        {
            yield break;
        }

        var temp = path.ToArray();

        if (temp.Length == 0)
        {
            yield break;
        }

        selector ??= p => p.Name;

        if (temp.Length == 1)
        {
            yield return selector(temp[0]);
            yield break;
        }

        // Example: Orders(collection), Lines(collection), Product, Name gives last = [Product,
        // Name] and first = [Orders, Lines], so the parts are "Orders_Lines", "Product" and
        // "Name". With no collection in the path, first is empty and an empty leading part is
        // yielded.
        var lastObjectProperties = temp.AsEnumerable().Reverse().TakeWhile(p => p.FieldType != EntityFieldType.NavigationChildCollection).Reverse().Select(selector).ToArray();
        var firstObjectProperties = temp.Take(temp.Length - lastObjectProperties.Length).Select(selector).ToArray();

        yield return string.Join("_", firstObjectProperties);

        foreach (var objectProperty in lastObjectProperties)
        {
            yield return objectProperty;
        }
    }

    /// <summary>
    /// This method is used in generation of screens, for many side in select many mode!
    /// </summary>
    public static string ToSelectManyModeString(this IEnumerable<IDataObjectProperty> path,
        Func<IDataObjectProperty, string> selector = null)
    {
        if (path == null)
        {
            return null;
        }

        var temp = path.ToArray();

        if (temp.Length == 0)
        {
            return null;
        }

        selector ??= p => p.Name;

        if (temp.Length == 1)
        {
            return selector(temp[0]);
        }

        var lastObjectProperties = temp.AsEnumerable().Reverse().TakeWhile(p => p.FieldType != EntityFieldType.NavigationChildCollection).Reverse().Select(selector).ToArray();
        var firstObjectProperties = temp.Take(temp.Length - lastObjectProperties.Length).Select(selector).ToArray();

        var firstPath = string.Join("_", firstObjectProperties);
        var lastPath = string.Join(".", lastObjectProperties);
        // Empty halves are dropped before joining, so the example gives
        // "Orders_Lines.Product.Name" and a path with no collection gives "A.B" with no leading
        // dot.
        return string.Join(".", new[] { firstPath, lastPath }.Where(s => !string.IsNullOrEmpty(s)));
    }

    public static string ToSelectString(this IEnumerable<IDataObjectProperty> path, string separator = ".",
        Func<IDataObjectProperty, string> selector = null)
    {
        if (path == null)
        {
            return null;
        }

        selector ??= p => p.Name;

        return string.Join(separator, path.Select(selector));
    }
}
