/*
 * Turns a PostgreSQL column default into C# source text. ConvertDefault strips the trailing cast
 * and any wrapping parentheses, pulls out a single-quoted literal if there is one, and then lets
 * the column type pick the output: a number with a suffix, true or false, DateTime.Now,
 * Guid.NewGuid() or an escaped string. IsNumber checks numeric text, and any form it does not
 * recognise gives null.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using SolveLix.Database.PostgreSQL.Types;

namespace SolveLix.Database.PostgreSQL.Utils
{
    /// <summary>
    /// Turns a column default as PostgreSQL reports it (e.g. "'abc'::character varying", "0",
    /// "true", "now()") into a C# expression for generated code; null when it has none.
    /// </summary>
    public static class DefaultToCodeConverter
    {
        public static string? ConvertDefault(NativeTypes type, string? defaultValue)
        {
            if (string.IsNullOrWhiteSpace(defaultValue))
                return null;

            // Drop the casts PostgreSQL appends and the parentheses around the value.
            var value = Regex.Replace(defaultValue.Trim(), @"::[\w\s""\[\]\(\),.]+$", string.Empty).Trim();
            // Peels nested parentheses, so "((0))" becomes "0"; the length check leaves a lone "("
            // alone.
            while (value.Length > 1 && value[0] == '(' && value[^1] == ')')
                value = value.Substring(1, value.Length - 2).Trim();

            // Doubled quotes are unescaped, so "'it''s'" yields it's; an unquoted value leaves
            // literal null.
            var literal = value.Length > 1 && value[0] == '\'' && value[^1] == '\''
                ? value.Substring(1, value.Length - 2).Replace("''", "'")
                : null;

            switch (type)
            {
                case NativeTypes.Boolean:
                    // Uses value, not literal, so a quoted "'t'" left over after removing
                    // "::boolean" still maps to "true".
                    return value.ToLowerInvariant() switch
                    {
                        "true" or "'t'" or "'true'" => "true",
                        "false" or "'f'" or "'false'" => "false",
                        _ => null
                    };

                case NativeTypes.SmallInt:
                case NativeTypes.Integer:
                case NativeTypes.BigInt:
                    // "'42'" gives literal "42" and returns 42; "nextval('s')" fails to parse and
                    // gives null.
                    return IsNumber(literal ?? value, false) ? literal ?? value : null;

                case NativeTypes.Numeric:
                case NativeTypes.Money:
                    // "10.5" becomes "10.5m"; the same check feeds the "f" and "d" suffixes below.
                    return IsNumber(literal ?? value, true) ? (literal ?? value) + "m" : null;

                case NativeTypes.Real:
                    return IsNumber(literal ?? value, true) ? (literal ?? value) + "f" : null;

                case NativeTypes.DoublePrecision:
                    return IsNumber(literal ?? value, true) ? (literal ?? value) + "d" : null;

                case NativeTypes.Date:
                case NativeTypes.Timestamp:
                case NativeTypes.TimestampWithTimeZone:
                case NativeTypes.TimestampWithoutTimeZone:
                    // The pattern is anchored, so "now()" matches but "now() + interval '1 day'"
                    // gives null.
                    return Regex.IsMatch(value, @"^(now\(\)|current_timestamp|current_date|localtimestamp)$", RegexOptions.IgnoreCase)
                        ? "DateTime.Now"
                        : null;

                case NativeTypes.Uuid:
                    return Regex.IsMatch(value, @"^(gen_random_uuid|uuid_generate_v4)\(\)$", RegexOptions.IgnoreCase)
                        ? "Guid.NewGuid()"
                        : null;

                case NativeTypes.Character:
                case NativeTypes.CharacterVarying:
                case NativeTypes.Text:
                    // Backslashes are escaped before quotes, so the backslashes added for quotes
                    // are not doubled; a\"b becomes "a\\\"b".
                    return literal == null ? null : "\"" + literal.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

                default:
                    return null;
            }
        }

        private static bool IsNumber(string value, bool allowFraction)
        {
            // Only a sign and a decimal point are allowed, so "1e5" and "1,000" fail; integers
            // outside the long range also fail.
            return allowFraction
                ? decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out _)
                : long.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _);
        }
    }
}
