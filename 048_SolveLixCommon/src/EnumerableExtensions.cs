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

        public static void AddRange<T>(this ICollection<T> target, IEnumerable<T> items)
        {
            foreach (var item in items) target.Add(item);
        }

        /// <summary>
        /// Runs action on every item right away and returns the items, so a chain can go on.
        /// </summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            var list = new List<T>(items);
            foreach (var item in list) action(item);
            return list;
        }

        /// <summary>
        /// The item as a one-item sequence; with skipNull a null item gives an empty one.
        /// </summary>
        public static IEnumerable<T> Yield<T>(this T item, bool skipNull = false)
        {
            if (!skipNull || item != null)
                yield return item;
        }

        /// <summary>
        /// Moves count items starting at oldStartingIndex so that they start at newStartingIndex.
        /// </summary>
        public static void Move<T>(this IList<T> list, int count, int oldStartingIndex, int newStartingIndex)
        {
            var items = new List<T>(count);
            for (var i = 0; i < count; i++)
            {
                items.Add(list[oldStartingIndex]);
                list.RemoveAt(oldStartingIndex);
            }
            for (var i = 0; i < count; i++)
                list.Insert(newStartingIndex + i, items[i]);
        }
            /// <summary>
        /// Same count, and equals holds for the items at each position.
        /// </summary>
        public static bool SequenceEqual<T>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> equals)
        {
            using var a = first.GetEnumerator();
            using var b = second.GetEnumerator();
            while (a.MoveNext())
            {
                if (!b.MoveNext() || !equals(a.Current, b.Current)) return false;
            }
            return !b.MoveNext();
        }
}
}
