/*
 * Normalizes a reported default, then chooses a literal form by the column's native type group.
 * Trimming and unquoting come first. String types become escaped C# strings, and date types accept
 * only current-time functions. Numeric types must parse before they get their suffix, and anything
 * else gives null.
 */
namespace SolveLix.Database.MySQL.Utils;

using System;
using System.Globalization;
using Types;

/// <summary>
/// Turns a column default, as the server reports it, into a C# expression for the generated
/// property: "'abc'" gives "\"abc\"", "0" on a decimal column "0m", CURRENT_TIMESTAMP "DateTime.Now".
/// Defaults with no such form (expressions, bits, binary, dates given as text) give null.
/// </summary>
internal static class DefaultToCodeConverter
{
    public static string? ConvertDefault(NativeTypes type, string? value)
    {
        if (string.IsNullOrWhiteSpace(value) || value.Trim().Equals("NULL", StringComparison.OrdinalIgnoreCase))
            return null;

        var text = value.Trim();
        // Strips one pair of SQL quotes and turns doubled quotes back into one, so 'it''s' becomes
        // it's. A lone ' has length 1 and stays as it is.
        if (text.Length >= 2 && text[0] == '\'' && text[^1] == '\'')
            text = text[1..^1].Replace("''", "'");

        // Backslashes are escaped before quotes; otherwise the backslash added for a quote would
        // itself be doubled. For example, a"b gives "a\"b".
        if (type is NativeTypes.Char or NativeTypes.CharacterVarying or NativeTypes.VarChar or NativeTypes.NChar
            or NativeTypes.NVarChar or NativeTypes.NationalChar or NativeTypes.NationalVarChar or NativeTypes.TinyText
            or NativeTypes.Text or NativeTypes.MediumText or NativeTypes.LongText or NativeTypes.Enum or NativeTypes.Set)
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        if (type is NativeTypes.Date or NativeTypes.DateTime or NativeTypes.TimeStamp)
            return text.StartsWith("current_timestamp", StringComparison.OrdinalIgnoreCase)
                   || text.StartsWith("now(", StringComparison.OrdinalIgnoreCase)
                ? "DateTime.Now"
                : null;

        // Parsing uses the invariant culture with NumberStyles.Float, so "1.5" and "-3" pass while
        // "1,5" and "abc" fail and give null.
        if (!decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            return null;

        // The parsed text is kept as written and only a suffix is added, so "0" on a FLOAT column
        // gives "0f".
        return type switch
        {
            NativeTypes.Dec or NativeTypes.Decimal or NativeTypes.Fixed or NativeTypes.Numeric => text + "m",
            NativeTypes.Float or NativeTypes.FloatUnsigned => text + "f",
            NativeTypes.Double or NativeTypes.DoubleUnsigned or NativeTypes.Real => text,
            NativeTypes.TinyInt or NativeTypes.TinyIntUnsigned or NativeTypes.SmallInt or NativeTypes.SmallIntUnsigned
                or NativeTypes.MediumInt or NativeTypes.MediumIntUnsigned or NativeTypes.Int or NativeTypes.IntUnsigned
                or NativeTypes.Integer or NativeTypes.IntegerUnsigned or NativeTypes.BigInt or NativeTypes.BigIntUnsigned
                or NativeTypes.Serial or NativeTypes.Year => text,
            _ => null
        };
    }
}
