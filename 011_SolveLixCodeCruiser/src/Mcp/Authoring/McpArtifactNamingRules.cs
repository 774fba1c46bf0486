using System.Text;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// Technical names (entities, fields, groups, queries, screens, wizards) are English ASCII
/// identifiers; any other language belongs in display names.
/// </summary>
internal static class McpArtifactNamingRules
{
    private const string Cyrillic = "абвгдеёжзийклмнопрстуфхцчшщъыьэюя";

    private static readonly string[] Latin =
    {
        "a", "b", "v", "g", "d", "e", "e", "zh", "z", "i", "y", "k", "l", "m", "n", "o", "p", "r", "s", "t", "u", "f",
        "kh", "ts", "ch", "sh", "shch", "", "y", "", "e", "yu", "ya"
    };

    public static bool IsAsciiIdentifier(string? value) =>
        !string.IsNullOrEmpty(value) &&
        (char.IsAsciiLetter(value[0]) || value[0] == '_') &&
        value.All(c => char.IsAsciiLetterOrDigit(c) || c == '_');

    public static bool ContainsNonAsciiLetter(string? value) =>
        value != null && value.Any(c => c > 127 && char.IsLetter(c));

    public static void RequireAsciiIdentifier(string? value, string path)
    {
        if (!IsAsciiIdentifier(value))
        {
            throw new McpToolException(
                "NonEnglishArtifactNames",
                $"'{path}' must be an English ASCII identifier (A-Za-z0-9_), got '{value}'. Put other languages in displayName.",
                new { path, value });
        }
    }

    public static void RequireAsciiIdentifierOptional(string? value, string path)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            RequireAsciiIdentifier(value, path);
        }
    }

    /// <summary>
    /// Transliterates Cyrillic, joins the words in PascalCase ("Дата прихода" gives
    /// "DataPrikhoda"); fallbackName when nothing usable remains.
    /// </summary>
    public static string ToAsciiTechnicalIdentifier(string? value, string fallbackName)
    {
        var builder = new StringBuilder();
        foreach (var c in (value ?? string.Empty).Trim())
        {
            var index = Cyrillic.IndexOf(char.ToLowerInvariant(c));
            if (index >= 0)
            {
                var latin = Latin[index];
                builder.Append(char.IsUpper(c) && latin.Length > 0 ? char.ToUpperInvariant(latin[0]) + latin[1..] : latin);
            }
            else
            {
                builder.Append(char.IsAsciiLetterOrDigit(c) ? c : ' ');
            }
        }

        var identifier = builder.ToString().ToPascalCase();
        return IsAsciiIdentifier(identifier) ? identifier : fallbackName;
    }

    /// <summary>An identifier stays as given; other text is turned into one ("receipt date" gives "ReceiptDate").</summary>
    public static string NormalizeFieldIdentifierName(string name)
    {
        var trimmed = name?.Trim() ?? string.Empty;
        return IsAsciiIdentifier(trimmed) ? trimmed : ToAsciiTechnicalIdentifier(trimmed, trimmed);
    }

    /// <summary>The trimmed display name, or the technical name when none is given.</summary>
    public static string NormalizeUserDisplayName(string? displayName, string name) =>
        string.IsNullOrWhiteSpace(displayName) ? name : displayName.Trim();
}
