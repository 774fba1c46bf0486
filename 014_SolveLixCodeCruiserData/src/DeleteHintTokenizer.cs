/*
 * Splits free text into runs of Unicode letters and digits and returns the distinct runs of three
 * or more characters that are not stop words, in order of first appearance. For example, "Please
 * delete the Orders_v2 feature" yields only "Orders": the underscore splits the name, "v2" is too
 * short, and the other words are stop words.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SolveLix.CodeCruiser.Data
{
    /// <summary>
    /// Tokenizes free-form user descriptions for destructive refactoring and strips
    /// command / filler words so that remaining terms match artifact names, keys and
    /// purposes.
    /// </summary>
    internal static class DeleteHintTokenizer
    {
        /// <summary>
        /// Any character that is not a letter or digit ends a term, including underscore, hyphen
        /// and whitespace.
        /// </summary>
        private static readonly Regex HintTermPattern = new Regex(
            @"[\p{L}\p{N}]+",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private static readonly HashSet<string> StopWords = new HashSet<string>(
            System.StringComparer.OrdinalIgnoreCase)
        {
            // RU
            "удали", "удалить", "убери", "убрать",
            // EN
            "remove", "delete", "uninstall", "drop", "all", "everything",
            "всё", "все", "что", "связано", "связанное", "related", "with",
            "the", "a", "an", "please", "пожалуйста", "нужно", "надо",
            "из", "проекта", "project", "feature", "area", "domain",
            "область", "функционал", "модуль", "only", "just"
        };

        public static IReadOnlyList<string> ExtractTerms(string text)
        {
            // Null, empty or whitespace-only input gives an empty list rather than an exception.
            if (string.IsNullOrWhiteSpace(text))
            {
                return System.Array.Empty<string>();
            }

            var terms = new List<string>();
            // The check ignores case, so "Orders" followed by "orders" keeps only the first
            // spelling.
            var seen = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (Match match in HintTermPattern.Matches(text))
            {
                var term = match.Value;
                if (term.Length < 3 || StopWords.Contains(term))
                {
                    continue;
                }

                if (seen.Add(term))
                {
                    terms.Add(term);
                }
            }

            return terms;
        }
    }
}
