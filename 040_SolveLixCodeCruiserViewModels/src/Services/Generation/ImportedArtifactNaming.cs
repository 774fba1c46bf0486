/*
 * Turns imported free-form text into generated identifiers and display titles.
 * NormalizeGeneratedName strips wrapping quotes and a leading numbering prefix, keeps only ASCII
 * letters and digits, and hands the rest to NameNormalization.ToPascalCase, falling back to a
 * supplied name whenever a step leaves nothing. NormalizeAndReserveGeneratedName adds uniqueness
 * against a caller-owned set of names. Titles keep their text and only lose wrapping quotes and
 * leading dots.
 */
using SolveLix.Common;
using System.Text;

namespace SolveLix.CodeCruiser.ViewModels.Services.Generation;

public static class ImportedArtifactNaming
{
    /// <summary>
    /// The caller's usedNames set is updated here and decides, through its own comparer, which
    /// names count as taken. A name already present is passed to NameHelper.GenerateUniqueName, and
    /// that result is reserved too.
    /// </summary>
    public static string NormalizeAndReserveGeneratedName(string? value, string fallbackName, ISet<string> usedNames)
    {
        var normalizedName = NormalizeGeneratedName(value, fallbackName);

        if (!usedNames.Contains(normalizedName))
        {
            usedNames.Add(normalizedName);
            return normalizedName;
        }

        var uniqueName = NameHelper.GenerateUniqueName(usedNames, normalizedName);
        usedNames.Add(uniqueName);
        return uniqueName;
    }

    public static string NormalizeGeneratedName(string? value, string fallbackName)
    {
        var normalizedSource = StripWrappingQuotes(value).Trim();

        if (string.IsNullOrWhiteSpace(normalizedSource))
        {
            return fallbackName;
        }

        // Skips a leading outline number made of digits and dots, e.g. "1.2 Order line" leaves
        // "Order line"; a value that is only such a number, like "3.", falls back.
        var digitPrefixLength = 0;

        while (digitPrefixLength < normalizedSource.Length)
        {
            var character = normalizedSource[digitPrefixLength];

            if (!char.IsDigit(character) && character != '.')
            {
                break;
            }

            digitPrefixLength++;
        }

        var suffix = normalizedSource[digitPrefixLength..].TrimStart();

        if (string.IsNullOrWhiteSpace(suffix))
        {
            return fallbackName;
        }

        var builder = new StringBuilder(suffix.Length);

        foreach (var character in suffix)
        {
            // Every character that is not an ASCII letter or digit, including '_' and accented
            // letters, becomes a space, so "order-line_item" reaches ToPascalCase as "order line
            // item".
            builder.Append(IsAsciiIdentifierCharacter(character) ? character : ' ');
        }

        var normalized = NameNormalization.ToPascalCase(builder.ToString());

        if (string.IsNullOrWhiteSpace(normalized))
        {
            return fallbackName;
        }

        // Leading characters other than ASCII letters, digits, '_' or '@' are dropped from the
        // PascalCase result; if nothing is left, the fallback is used.
        normalized = StripLeadingInvalidTypeNameCharacters(normalized);

        if (!string.IsNullOrWhiteSpace(normalized))
        {
            return normalized;
        }

        return fallbackName;
    }

    private static bool IsAsciiIdentifierCharacter(char ch)
    {
        return (ch >= 'A' && ch <= 'Z')
            || (ch >= 'a' && ch <= 'z')
            || (ch >= '0' && ch <= '9');
    }

    private static string StripLeadingInvalidTypeNameCharacters(string value)
    {
        var index = 0;

        while (index < value.Length)
        {
            var character = value[index];

            if (IsAsciiIdentifierCharacter(character) || character == '_' || character == '@')
            {
                break;
            }

            index++;
        }

        return index >= value.Length
            ? string.Empty
            : value[index..];
    }

    public static string NormalizeGeneratedTitle(string? value, string fallbackValue)
    {
        var normalized = NormalizeTitleText(value);

        if (!string.IsNullOrWhiteSpace(normalized))
        {
            return normalized;
        }

        // The fallback goes through the same title cleanup, so the result can still be empty when
        // both inputs are blank.
        return NormalizeTitleText(fallbackValue);
    }

    public static string NormalizeTitleText(string? value)
    {
        var normalized = StripWrappingQuotes(value).Trim();

        // Example: ". . 'Title'" loses both dots and the spaces after them, and the final
        // StripWrappingQuotes then removes the quotes this exposes, giving "Title".
        while (normalized.StartsWith(".", StringComparison.Ordinal))
        {
            normalized = normalized[1..].TrimStart();
        }

        return StripWrappingQuotes(normalized).Trim();
    }

    public static string StripWrappingQuotes(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        var normalized = value.Trim();

        // Peels matching pairs repeatedly and trims between layers, so ' "x" ' becomes x.
        // Mismatched ends or a lone quote character stop the loop.
        while (normalized.Length >= 2)
        {
            var starts = normalized[0];
            var ends = normalized[^1];
            var hasMatchingQuotes =
                (starts == '\'' && ends == '\'')
                || (starts == '"' && ends == '"');

            if (!hasMatchingQuotes)
            {
                break;
            }

            normalized = normalized[1..^1].Trim();
        }

        return normalized;
    }
}
