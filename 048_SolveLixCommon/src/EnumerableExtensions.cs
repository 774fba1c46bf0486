using System;
using System.Collections.Generic;

namespace SolveLix.Common
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The list itself, or null when it is null or empty (so serializers skip it).
        /// </summary>
        public static List<T> NullIfEmpty<T>(this List<T> list) => list == null || list.Count == 0 ? null : list;

        /// <summary>
        /// Runs action on every item right away and returns the items, so a chain can go on.
        /// </summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            var list = new List<T>(items);
            foreach (var item in list) action(item);
            return list;
        }
    }
}
