/*
 * Converts filter trees between XML text and FilterSet objects, turns them into expression strings
 * through an ExpressionContext, and walks them to collect link values and member names. Each
 * string overload first parses the XML with FromXmlString and then delegates to the FilterSet
 * overload. The tree walks recurse into every nested FilterSet and treat any other entry as a
 * Filter leaf.
 */
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter;

public static class DataFilterExtensions
{
    #region Fields

    /// <summary>
    /// Built once and shared by all calls. Filter is passed as an extra type so that Filter entries
    /// held in FilterSet.Filters can be written and read.
    /// </summary>
    private static readonly XmlSerializer FilterSetSerializer = new XmlSerializer(typeof(FilterSet), new[] { typeof(Filter) });

    #endregion

    public static FilterSet FromXmlString(this string xmlString)
    {
        if (string.IsNullOrWhiteSpace(xmlString))
        {
            return null;
        }

        using var stream = new StringReader(xmlString);
        return (FilterSet)FilterSetSerializer.Deserialize(stream);
    }

    public static string ToXmlString(this FilterSet set)
    {
        if (set == null)
        {
            return null;
        }

        // A set with no filters becomes an empty string rather than XML, and FromXmlString turns
        // that empty string back into null, not into an empty set.
        if (set.Filters.Count == 0)
        {
            return string.Empty;
        }

        var builder = new StringBuilder();
        using (var writer = new StringWriter(builder))
        {
            FilterSetSerializer.Serialize(writer, set);
        }

        return builder.ToString();
    }

    public static string ApplyToExpression(this ExpressionContext context, IDataTypeManager typesManager, FilterSet set)
    {
        if (set == null)
        {
            return null;
        }

        return set.ToExpression(context, typesManager);
    }

    public static string ApplyToExpression(this ExpressionContext context, IDataTypeManager typesManager, string xmlString)
    {
        if (string.IsNullOrEmpty(xmlString))
        {
            return null;
        }

        return xmlString.FromXmlString().ToExpression(context, typesManager);
    }

    public static ExpressionLink[] GetLinks(string xmlString, Func<string, ExpressionLink> handler)
    {
        if (string.IsNullOrEmpty(xmlString))
        {
            return Array.Empty<ExpressionLink>();
        }

        return GetLinks(xmlString.FromXmlString(), handler);
    }

    public static ExpressionLink[] GetLinks(this FilterSet set, Func<string, ExpressionLink> handler)
    {
        var links = new List<string>();

        set.GetLinks(links);

        // The handler maps each collected link value, then Distinct drops duplicates by
        // ExpressionLink equality, so two filters linking the same value give one entry.
        var result = links.Select(handler).Distinct();

        return result.ToArray();
    }

    private static void GetLinks(this FilterSet set, List<string> links)
    {
        foreach (var filter in set.Filters)
        {
            if (filter is Filter component)
            {
                if (ExpressionContext.IsLink(component))
                {
                    links.Add((string)component.Value);
                }
            }
            else
            {
                // Any entry that is not a Filter is cast to FilterSet, so nesting of any depth is
                // flattened into the one shared list.
                GetLinks((FilterSet)filter, links);
            }
        }
    }

    public static string[] GetMembers(string xmlString)
    {
        if (string.IsNullOrEmpty(xmlString))
        {
            return Array.Empty<string>();
        }

        return GetMembers(xmlString.FromXmlString());
    }

    public static string[] GetMembers(this FilterSet set)
    {
        var members = new List<string>();
        set.GetMembers(members);
        return members.Distinct().ToArray();
    }

    private static void GetMembers(this FilterSet set, List<string> members)
    {
        foreach (var filter in set.Filters)
        {
            if (filter is Filter component)
            {
                // Link filters pass their member through ResolveLinkMemberName, and plain filters
                // add their member name unchanged.
                members.Add(ExpressionContext.IsLink(component) ? ExpressionContext.ResolveLinkMemberName(component.Member) : component.Member);
            }
            else
            {
                GetMembers((FilterSet)filter, members);
            }
        }
    }
}
