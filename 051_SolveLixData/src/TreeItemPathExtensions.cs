/*
 * Splits slash-separated tree paths into pairs whose segments may take the form "prefix|name", and
 * joins the name parts back into a path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Data.Contracts;

namespace SolveLix.Data;

public static class TreeItemPathExtensions
{
    public static IEnumerable<KeyValuePair<string, string>> ParseRelativePath(this string path)
    {
        if (String.IsNullOrWhiteSpace(path))
            yield break;
        
        var segments = path.Split('/');
        foreach (var segment in segments)
        {
            var pair = segment.Split('|');
            // A segment with no '|' or with several gives (null, first piece): "Sales" gives
            // (null, "Sales") and "a|b|c" gives (null, "a").
            if (pair.Length != 2)
                yield return new(null, pair[0]);
            else
                yield return new(pair[0], pair[1]);
        }
    }
    
    public static string ConvertToRelativePathWithoutGuids(this string path)
    {
        if (String.IsNullOrWhiteSpace(path))
            return null;
        
        // For example, "x|Sales/Orders" becomes "Sales/Orders". A blank path yields null, not an
        // empty string.
        return String.Join("/", path.ParseRelativePath().Select(x => x.Value));
    }
}
