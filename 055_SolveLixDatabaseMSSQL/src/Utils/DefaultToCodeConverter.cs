/*
 * Turns the text of a column's default definition into a C# expression, or null, by first peeling
 * off wrapping parentheses, the N prefix and single quotes, then choosing an output form from the
 * column's base type.
 */
using System;
using System.Globalization;
using SolveLix.Database.MSSQL.Types;

namespace SolveLix.Database.MSSQL.Utils
{
    /// <summary>
    /// Turns a default constraint definition into a C# expression for the generated property:
    /// "(N'abc')" gives "\"abc\"", "((1))" on a bit column "true", "(getdate())" "DateTime.Now".
    /// Definitions with no such form (other expressions, binary, dates given as text) give null.
    /// </summary>
    internal static class DefaultToCodeConverter
    {
        /// <summary>
        /// Null covers both an empty definition and any text that the column type does not accept.
        /// </summary>
        public static string ConvertDefault(NativeTypes type, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            var text = value.Trim();
            // Every wrapping layer is removed: "((1))" becomes "(1)" and then "1".
            while (text.Length >= 2 && text[0] == '(' && text[^1] == ')')
                text = text[1..^1].Trim();

            // Only the N is dropped, so N'abc' is handled like 'abc'.
            if (text.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
                text = text[1..];
            var quoted = text.Length >= 2 && text[0] == '\'' && text[^1] == '\'';
            // Doubled quotes are unescaped: 'it''s' gives it's.
            if (quoted)
                text = text[1..^1].Replace("''", "'");

            switch (type)
            {
                case NativeTypes.Char: case NativeTypes.VarChar: case NativeTypes.NChar: case NativeTypes.NVarChar:
                case NativeTypes.Text: case NativeTypes.NText: case NativeTypes.Xml:
                    // Backslashes are escaped before double quotes, so the backslashes added for
                    // the quotes are not doubled again.
                    return quoted ? "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" : null;

                case NativeTypes.Date: case NativeTypes.DateTime: case NativeTypes.DateTime2: case NativeTypes.SmallDateTime:
                    // Time and DateTimeOffset are not listed here, so their defaults fall through
                    // to null.
                    return !quoted && (text.Equals("getdate()", StringComparison.OrdinalIgnoreCase)
                                       || text.Equals("sysdatetime()", StringComparison.OrdinalIgnoreCase)
                                       || text.Equals("current_timestamp", StringComparison.OrdinalIgnoreCase))
                        ? "DateTime.Now"
                        : null;

                case NativeTypes.Bit:
                    // Quotes are already removed, so both (1) and ('1') give "true".
                    return text == "1" ? "true" : text == "0" ? "false" : null;

                case NativeTypes.TinyInt: case NativeTypes.SmallInt: case NativeTypes.Int: case NativeTypes.BigInt:
                case NativeTypes.Float: case NativeTypes.Real: case NativeTypes.Decimal: case NativeTypes.Numeric:
                case NativeTypes.Money: case NativeTypes.SmallMoney:
                    // The parse only checks that the text is a number; the original text is what
                    // gets emitted.
                    if (!decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                        return null;
                    // Real takes f (2.5 gives 2.5f) and the decimal family takes m; Float maps to
                    // double and needs no suffix.
                    return type switch
                    {
                        NativeTypes.Real => text + "f",
                        NativeTypes.Decimal or NativeTypes.Numeric or NativeTypes.Money or NativeTypes.SmallMoney => text + "m",
                        _ => text
                    };
            }

            // Reached by binary, guid, spatial and every other type not listed above.
            return null;
        }
    }
}
