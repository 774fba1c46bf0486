/*
 * Splits a SQL script into commands at each match of a delimiter pattern supplied by the caller.
 * It drops pieces that are blank and trims spaces and line breaks from both ends of each remaining
 * piece.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SolveLix.Database.Contracts
{
    public static class SqlScriptHelper
    {
        public static IEnumerable<string> ParseCommands(string script, string delimiterRegEx)
        {
            // IgnorePatternWhitespace ignores unescaped spaces in the pattern, and Multiline lets
            // ^ and $ match at every line.
            const RegexOptions regSplitOptions = RegexOptions.IgnoreCase |
                                                 RegexOptions.Multiline |
                                                 RegexOptions.IgnorePatternWhitespace |
                                                 RegexOptions.CultureInvariant;

            // Capturing groups in the pattern add their captures to the pieces returned. Example:
            // "a\nGO\nb" with ^GO$ splits into "a\n" and "\nb".
            return Regex.Split(
                    script,
                    delimiterRegEx,
                    regSplitOptions)
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim(' ', '\r', '\n'));
        }
    }
}
