using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Common.Collections
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// True when both hold equal items in the same order; the same reference (or both null)
        /// counts as equal, one null as unequal.
        /// </summary>
        public static bool EqualsByItems<T>(this IEnumerable<T> one, IEnumerable<T> other)
        {
            if (ReferenceEquals(one, other))
                return true;
            return one != null && other != null && one.SequenceEqual(other);
        }
    }
}
