/*
 * Represents a route from an entity through zero or more navigation properties to one final plain
 * property, and renders that route as names. TryParse walks separator-split segments against each
 * entity's Properties, case-insensitively, collecting navigations until the last segment, which
 * must match a plain property; Parse wraps it and throws on failure. GetPathParts and GetPath
 * render the route through a name selector, optionally prefixing an origin name or handing off to
 * select-many helpers when a step crosses a child collection. Equality compares the final property
 * and the navigation sequence in order.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.DataObjects;

[Serializable]
public class DataObjectPropertyPath : IEquatable<DataObjectPropertyPath>
{
    private const char Separator = '.';
    private const string SeparatorStr = ".";
    private readonly INavigationDataObjectProperty[] _path;
    private readonly IPlainDataObjectProperty _property;

    /// <summary>
    /// Attempts to parse a property path starting from a primary entity.
    /// Returns null if the path is invalid rather than throwing.
    /// </summary>
    public static DataObjectPropertyPath TryParse(
        string path,
        IDataObject primaryEntity,
        char separator = Separator)
    {
        if (string.IsNullOrWhiteSpace(path))
            return null;

        // RemoveEmptyEntries drops empty segments, so "A..B" and ".A.B." both parse as the two
        // segments A and B.
        var parts = path.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
            return null;

        var current = primaryEntity;
        // Every segment except the last is a navigation, so "Order.Customer.Name" fills two slots
        // here and resolves Name as the plain property.
        var navPath = new INavigationDataObjectProperty[parts.Length - 1];

        for (int i = 0; i < parts.Length; i++)
        {
            var part = parts[i];
            // A navigation name in the last position fails the plain-property lookup and yields
            // null, as does a plain property in an earlier position.
            if (i + 1 == parts.Length)
            {
                var prop = current.Properties.OfType<IPlainDataObjectProperty>()
                    .FirstOrDefault(p => string.Equals(p.Name, part, StringComparison.OrdinalIgnoreCase));
                if (prop == null) return null;
                return new DataObjectPropertyPath(prop, navPath);
            }

            var nav = current.Properties.OfType<INavigationDataObjectProperty>()
                .FirstOrDefault(p => string.Equals(p.Name, part, StringComparison.OrdinalIgnoreCase));
            if (nav == null) return null;
            navPath[i] = nav;
            // The next segment is looked up on the entity this navigation leads to, not on the
            // primary entity.
            current = nav.DataObject;
        }

        return null;
    }

    /// <summary>
    /// Parses a path that must resolve — throws if invalid.
    /// </summary>
    public static DataObjectPropertyPath Parse(
        string path,
        IDataObject primaryEntity,
        char separator = Separator)
    {
        return TryParse(path, primaryEntity, separator)
               ?? throw new InvalidOperationException($"Path '{path}' does not resolve on entity '{primaryEntity.Name}'.");
    }

    public DataObjectPropertyPath(IPlainDataObjectProperty property, params INavigationDataObjectProperty[] navigationPath)
    {
        _property = property;
        // A null navigation array becomes empty, so the path consists of the property alone.
        _path = navigationPath ?? [];
    }

    private DataObjectPropertyPath(DataObjectPropertyPath origin)
    {
        _property = origin._property;
        // The array is copied, so replacing an element through NavigationPath on one instance
        // leaves its clone unchanged.
        _path = origin._path.ToArray();
    }

    public IEnumerable<IDataObjectProperty> GetProperties()
    {
        // Concat keeps repeated entries, so a property that occurs twice is listed at each step.
        return _path.Cast<IDataObjectProperty>().Concat(Property.Yield(true));
    }

    public INavigationDataObjectProperty[] NavigationPath => _path;
    public IPlainDataObjectProperty Property => _property;
    /// <summary>
    /// True if any step crosses a child collection; in select-many mode this makes GetPathParts and
    /// GetPath delegate to the select-many helpers instead of prefixing the origin.
    /// </summary>
    public bool IsSelectMany => NavigationPath.Any(p => p.FieldType == EntityFieldType.NavigationChildCollection);
    public bool HasLeftJoin => NavigationPath.Any(p => p.Relation.AllowZeroOrOneChildSide);

    /// <summary>
    /// Returns the ordered list of names of the properties along this path.
    /// </summary>
    public IReadOnlyCollection<string> GetPathParts(
        Func<IDataObjectProperty, string> selector = null,
        bool onlyNavigationPath = false,
        bool selectManyMode = false,
        string selectManyOrigin = "Origin")
    {
        selector ??= property => property.CodeName;

        // With onlyNavigationPath the final plain property is left out.
        var properties = (onlyNavigationPath ? NavigationPath.AsEnumerable() : GetProperties()).ToArray();
        if (properties.Length == 0)
            return selectManyMode ? [selectManyOrigin] : [];

        if (selectManyMode)
        {
            IEnumerable<string> parts;
            // Without a collection step the origin name is simply prefixed, giving for example
            // ["Origin", "Customer", "Name"].
            if (!IsSelectMany)
                parts = selectManyOrigin.Yield(true).Concat(properties.Select(selector));
            else
                parts = properties.ToSelectManyModeParts(selector).ToList();

            return parts.ToList();
        }

        return properties.Select(selector).ToList();
    }

    public string GetPath(
        string separator = ".",
        Func<IDataObjectProperty, string> selector = null,
        bool onlyNavigationPath = false,
        bool selectManyMode = false,
        string selectManyOrigin = "Origin")
    {
        // Unlike GetPathParts, the null selector is passed on to ToString, so here names default
        // to Name rather than CodeName.
        var collection = (onlyNavigationPath ? NavigationPath.AsEnumerable() : GetProperties()).ToList();

        string path;
        if (collection.Count == 0)
        {
            path = selectManyMode ? selectManyOrigin : string.Empty;
        }
        else
        {
            if (selectManyMode)
            {
                path = IsSelectMany
                    ? collection.ToSelectManyModeString(selector)
                    : $"{selectManyOrigin}{separator}{ToString(collection, separator, selector)}";
            }
            else
            {
                path = ToString(collection, separator, selector);
            }
        }

        return path ?? string.Empty;
    }

    public bool Equals(DataObjectPropertyPath other)
    {
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;

        return _property.Equals(other._property)
               && _path.SequenceEqual(other._path);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact runtime type, so a subclass instance never equals a base instance.
        if (obj.GetType() != GetType())
            return false;

        return Equals((DataObjectPropertyPath)obj);
    }

    public override int GetHashCode()
    {
        // Only the final property is hashed; this agrees with Equals because equal paths share it,
        // while paths differing only in navigation collide yet compare unequal.
        return _property.GetHashCode();
    }

    public override string ToString()
    {
        // Uses the default "." separator and Name, so for example "Customer.Name".
        return ToString(GetProperties());
    }

    private static string ToString(
        IEnumerable<IDataObjectProperty> collection,
        string separator = ".",
        Func<IDataObjectProperty, string> selector = null)
    {
        selector ??= p => p.Name;
        return string.Join(separator, collection.Select(selector));
    }

    public DataObjectPropertyPath Clone()
    {
        return new DataObjectPropertyPath(this);
    }
}
