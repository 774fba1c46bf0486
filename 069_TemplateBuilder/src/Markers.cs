using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TemplateBuilder;

/// <summary>
/// A template marker is a parameter name between double underscores, e.g. "__AppName__".
/// </summary>
internal static class Markers
{
    private static readonly Regex MarkerRegex = new Regex(@"__([A-Za-z0-9]+(?:_[A-Za-z0-9]+)*)__", RegexOptions.Compiled);

    /// <summary>
    /// One pass: a value is never searched for markers again; unknown markers stay.
    /// </summary>
    public static string Replace(string text, IReadOnlyDictionary<string, string> parameters)
    {
        if (parameters == null || parameters.Count == 0 || text.IndexOf("__", System.StringComparison.Ordinal) < 0)
        {
            return text;
        }

        return MarkerRegex.Replace(text, match =>
            parameters.TryGetValue(match.Groups[1].Value, out var value) ? value ?? string.Empty : match.Value);
    }
}
