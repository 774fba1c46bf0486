using System;
using System.Globalization;
using SolveLix.Database.Oracle.Types;

namespace SolveLix.Database.Oracle.Utils
{
    /// <summary>
    /// Turns a column default, as the server reports it, into a C# expression for the generated
    /// property: "'abc'" gives "\"abc\"", "1.5" on a NUMBER column "1.5m", SYSDATE "DateTime.Now".
    /// Defaults with no such form (expressions, binary, dates given as text) give null.
    /// </summary>
    internal static class DefaultToCodeConverter
    {
        public static string ConvertDefault(NativeTypes type, string value)
        {
            if (string.IsNullOrWhiteSpace(value) || value.Trim().Equals("NULL", StringComparison.OrdinalIgnoreCase))
                return null;

            var text = value.Trim();
            if (text.Length >= 2 && text[0] == '\'' && text[^1] == '\'')
                text = text[1..^1].Replace("''", "'");

            switch (type)
            {
                case NativeTypes.Char: case NativeTypes.NChar: case NativeTypes.NVarChar2: case NativeTypes.VarChar2:
                case NativeTypes.CLob: case NativeTypes.NCLob: case NativeTypes.Long:
                    return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

                case NativeTypes.Date: case NativeTypes.TimeStamp: case NativeTypes.TimeStampWithLocalTimeZone: case NativeTypes.TimeStampWithTimeZone:
                    return text.Equals("SYSDATE", StringComparison.OrdinalIgnoreCase)
                           || text.StartsWith("SYSTIMESTAMP", StringComparison.OrdinalIgnoreCase)
                           || text.StartsWith("CURRENT_", StringComparison.OrdinalIgnoreCase)
                        ? "DateTime.Now"
                        : null;

                case NativeTypes.Number: case NativeTypes.BinaryDouble: case NativeTypes.BinaryFloat:
                    if (!decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                        return null;
                    if (type == NativeTypes.BinaryFloat)
                        return text + "f";
                    return type == NativeTypes.Number && text.Contains('.') ? text + "m" : text;
            }

            return null;
        }
    }
}
