/*
 * Wraps a single value, null included, in a lazily produced one-item sequence.
 */
using System.Collections.Generic;

namespace BusinessFramework.Contracts.Utils.Collections
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }
    }
}
