using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SolveLix.Common
{
    /// <summary>
    /// Turns user-entered names into code names and back into display text.
    /// </summary>
    public static class NameNormalization
    {
        /// <summary>
        /// Joins the words of a name, each starting upper-case; the rest of a word keeps its
        /// case. E.g. "order line_no" gives "OrderLineNo". A leading digit gets a "_" prefix.
        /// </summary>
        public static string ToPascalCase(this string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            var builder = new StringBuilder(name.Length);
            foreach (var word in SplitWords(name))
                builder.Append(char.ToUpperInvariant(word[0])).Append(word, 1, word.Length - 1);
            return GuardLeadingDigit(builder.ToString());
        }

        /// <summary>
        /// Like <see cref="ToPascalCase"/> with the first letter lower-case, e.g. "Order line"
        /// gives "orderLine".
        /// </summary>
        public static string ToCamelCase(this string name)
        {
            var pascal = ToPascalCase(name);
            if (string.IsNullOrEmpty(pascal) || pascal[0] == '_') return pascal;
            return char.ToLowerInvariant(pascal[0]) + pascal.Substring(1);
        }

        /// <summary>
        /// Private field name of a member, e.g. "OrderLine" gives "_orderLine".
        /// </summary>
        public static string ToFieldName(this string name)
        {
            var camel = ToCamelCase(name);
            return string.IsNullOrEmpty(camel) || camel[0] == '_' ? camel : "_" + camel;
        }

        /// <summary>
        /// Keeps the name as written, only making it a valid identifier: every character other
        /// than a letter, digit or '_' becomes '_', e.g. "Order status" gives "Order_status".
        /// </summary>
        public static string Direct(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            var chars = name.Trim().Select(c => char.IsLetterOrDigit(c) || c == '_' ? c : '_').ToArray();
            return GuardLeadingDigit(new string(chars));
        }

        /// <summary>
        /// Puts a space before each upper-case letter that starts a word, e.g. "OrderLine" gives
        /// "Order Line". With preserveAcronyms a run of capitals stays together ("HTMLPage" gives
        /// "HTML Page"); with replaceSeparators '_' and '-' become spaces.
        /// </summary>
        public static string AddSpacesToPascalCase(string text, bool preserveAcronyms, bool replaceSeparators)
        {
            if (string.IsNullOrWhiteSpace(text)) return text;
            if (replaceSeparators) text = text.Replace('_', ' ').Replace('-', ' ');
            var builder = new StringBuilder(text.Length * 2);
            builder.Append(text[0]);
            for (var i = 1; i < text.Length; i++)
            {
                var c = text[i];
                if (char.IsUpper(c) && text[i - 1] != ' ')
                {
                    var previousUpper = char.IsUpper(text[i - 1]);
                    var nextLower = i + 1 < text.Length && char.IsLower(text[i + 1]);
                    if (!previousUpper || preserveAcronyms && nextLower || !preserveAcronyms)
                        builder.Append(' ');
                }
                builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Starts every word with a capital in the current culture, e.g. "data object" gives "Data
        /// Object"; words written all in capitals stay so.
        /// </summary>
        public static string ToTitle(this string text) =>
            string.IsNullOrEmpty(text) ? text : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text);

        /// <summary>
        /// English plural of the last word, e.g. "Category" gives "Categories", "Box" gives
        /// "Boxes". With inputIsKnownToBeSingular false a word that already looks plural is kept.
        /// </summary>
        public static string Pluralize(this string word, bool inputIsKnownToBeSingular = true)
        {
            if (string.IsNullOrEmpty(word)) return word;
            if (!inputIsKnownToBeSingular && LooksPlural(word)) return word;
            if (EndsWithConsonantY(word)) return word.Substring(0, word.Length - 1) + "ies";
            if (EndsWithAny(word, "s", "x", "z", "ch", "sh")) return word + "es";
            return word + "s";
        }

        /// <summary>
        /// English singular of the last word, e.g. "Categories" gives "Category". With
        /// inputIsKnownToBePlural false a word that does not look plural is kept.
        /// </summary>
        public static string Singularize(this string word, bool inputIsKnownToBePlural = true)
        {
            if (string.IsNullOrEmpty(word)) return word;
            if (!inputIsKnownToBePlural && !LooksPlural(word)) return word;
            if (EndsWithAny(word, "ies") && word.Length > 3) return word.Substring(0, word.Length - 3) + "y";
            if (EndsWithAny(word, "sses", "xes", "zes", "ches", "shes")) return word.Substring(0, word.Length - 2);
            if (EndsWithAny(word, "s") && !EndsWithAny(word, "ss", "us", "is")) return word.Substring(0, word.Length - 1);
            return word;
        }

        private static bool LooksPlural(string word) =>
            EndsWithAny(word, "s") && !EndsWithAny(word, "ss", "us", "is");

        private static bool EndsWithConsonantY(string word) =>
            word.Length > 1 && char.ToLowerInvariant(word[^1]) == 'y' && "aeiou".IndexOf(char.ToLowerInvariant(word[^2])) < 0;

        private static bool EndsWithAny(string word, params string[] endings) =>
            endings.Any(e => word.EndsWith(e, StringComparison.OrdinalIgnoreCase));

        private static string[] SplitWords(string name) =>
            name.Split(name.Where(c => !char.IsLetterOrDigit(c)).Distinct().ToArray(), StringSplitOptions.RemoveEmptyEntries);

        private static string GuardLeadingDigit(string name) =>
            name.Length > 0 && char.IsDigit(name[0]) ? "_" + name : name;
    }
}
