using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Common
{
    public static class NameHelper
    {
        /// <summary>
        /// Returns a name no existing name equals (ignoring case). With tryNameFirst the name
        /// itself is used when free; otherwise an index from 1 up is added, by default right after
        /// the name ("Tab " gives "Tab 1"), or through combine(name, index).
        /// </summary>
        public static string GenerateUniqueName(this IEnumerable<string> existingNames, string name, bool tryNameFirst = true,
            Func<string, int, string> combine = null)
        {
            var used = UsedNames(existingNames);
            name ??= string.Empty;
            if (tryNameFirst && !used.Contains(name)) return name;

            combine ??= (baseName, index) => baseName + index;
            for (var index = 1; ; index++)
            {
                var candidate = combine(name, index);
                if (!used.Contains(candidate)) return candidate;
            }
        }

        /// <summary>
        /// The first index from 1 up that, added to the base name ("Step" gives "Step1"), makes a
        /// name no existing name equals (ignoring case).
        /// </summary>
        public static int SearchUniqueIndex(IEnumerable<string> existingNames, string baseName)
        {
            var used = UsedNames(existingNames);
            var index = 1;
            while (used.Contains(baseName + index)) index++;
            return index;
        }

        private static HashSet<string> UsedNames(IEnumerable<string> existingNames) =>
            new HashSet<string>((existingNames ?? Enumerable.Empty<string>()).Where(n => n != null), StringComparer.OrdinalIgnoreCase);
    }
}
