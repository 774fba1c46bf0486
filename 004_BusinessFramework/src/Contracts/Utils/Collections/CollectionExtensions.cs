/*
 * Builds unused prefix-plus-number names against a dictionary's keys, moves items inside a list,
 * splits a list into fixed-size chunks, and compares or hashes sequences item by item. GetComparer
 * and GetComparerIgnoreOrder hand out the two nested list comparers. The first matches items by
 * position, and the second matches them regardless of order. Both fall back to the default item
 * comparer when none is given. EqualsByItems and GetHashCodeByItems work on any sequences and
 * respect order. None of the methods keep shared state between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BusinessFramework.Contracts.Utils.Collections
{
    public static class CollectionExtensions
    {
        public static string GenerateAutoName<TValue>(this IDictionary<string, TValue> dictionary, string prefix)
        {
            // Counts from 0 in steps of 1, so the first free name among prefix0, prefix1, and so
            // on is returned.
            return GenerateAutoName(dictionary, prefix, 0, 1);
        }

        public static string GenerateAutoName<TValue>(this IDictionary<string, TValue> dictionary, string prefix,
                                                      int begin, int step)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }
            if (begin < 0)
            {
                throw new ArgumentException("Step must be more or equal 0", "begin");
            }

            if (step <= 0)
            {
                throw new ArgumentException("Step must be more than 0", "step");
            }
            // A null prefix produces bare numbers such as "0".
            if (prefix == null)
            {
                prefix = string.Empty;
            }
            // The buffer is rebuilt on each attempt, and the loop body runs at least once, so
            // begin itself is always tried. Example: prefix "Item", begin 1, step 2 and keys Item1
            // and Item3 give the attempts Item1, Item3 and Item5, and "Item5" is returned.
            var sb = new StringBuilder(prefix.Length + 4);
            int i = begin;
            do
            {
                sb.Remove(0, sb.Length);
                sb.Append(prefix);
                sb.Append(i);
                i += step;
            } while (dictionary.ContainsKey(sb.ToString()));
            return sb.ToString();
        }

        public static void MoveRange<T>(this List<T> list, int index, IList<T> itemsToMove)
        {
            // Each item removes only its first match. If an item is missing, ApplicationException
            // is thrown, and items removed before it stay removed.
            foreach (var item in itemsToMove)
            {
                if (!list.Remove(item))
                {
                    throw new ApplicationException("Try move unknown item");
                }
            }
            // index is measured on the list after removal. Example: moving [d] to index 1 in
            // [a,b,c,d] first gives [a,b,c], then the insert gives [a,d,b,c].
            if (index >= list.Count)
            {
                for (var i = 0; i < itemsToMove.Count; i++)
                {
                    list.Add(itemsToMove[i]);
                }
            }
            else
            {
                // Inserting at the same index in reverse order leaves the moved items in their
                // original order, starting at index.
                for (var i = itemsToMove.Count - 1; i >= 0; i--)
                {
                    list.Insert(index, itemsToMove[i]);
                }
            }
        }

        sealed class CollectionComparer<TColl, T> : IEqualityComparer<TColl>
            where TColl : IList<T>
        {
            private readonly IEqualityComparer<T> m_comparer;

            public CollectionComparer(IEqualityComparer<T> comparer)
            {
                m_comparer = comparer ?? EqualityComparer<T>.Default;
            }

            /// <summary>
            /// Equal only when the counts match and the items at each position are equal under
            /// m_comparer. Neither list may be null, since Count is read on both.
            /// </summary>
            public bool Equals(TColl x, TColl y)
            {
                if (x.Count == y.Count)
                {
                    for (var i = 0; i < x.Count; i++)
                    {
                        var vx = x[i];
                        var vy = y[i];
                        if (!m_comparer.Equals(vx, vy))
                            return false;
                    }
                    return true;
                }
                return false;
            }

            public int GetHashCode(TColl list)
            {
                // Item hashes are summed, so the result ignores order, null items add nothing, and
                // lists equal under Equals get the same hash. Example: items hashing to 2 and 3
                // give 1 + 329*2 + 329*3 = 1646.
                const int field = 329;

                int hashCode = 1;
                foreach (var item in list)
                {
                    if (item != null)
                    {
                        hashCode += field*m_comparer.GetHashCode(item);
                    }
                }
                return hashCode;
            }
        }

        public static IEqualityComparer<TColl> GetComparer<TColl, T>(IEqualityComparer<T> itemComparer = null)
            where TColl : IList<T>
        {
            return new CollectionComparer<TColl, T>(itemComparer);
        }

        /// <summary>
        /// Equal when lengths match and each item of x is matched to a distinct equal item of y, in
        /// any position.
        /// </summary>
        sealed class CollectionComparerIgnoreOrder<TColl, T> : IEqualityComparer<TColl>
            where TColl : IList<T>
        {
            private readonly IEqualityComparer<T> m_comparer;

            public CollectionComparerIgnoreOrder(IEqualityComparer<T> comparer)
            {
                m_comparer = comparer ?? EqualityComparer<T>.Default;
            }

            public bool Equals(TColl x, TColl y)
            {
                if (x.Count == y.Count)
                {
                    // used marks items of y that are already matched, so each duplicate in x needs
                    // its own copy in y, and [a,a] versus [a,b] is unequal. The work grows with
                    // the product of the two lengths.
                    var used = new bool[y.Count];
                    foreach (var itemX in x)
                    {
                        bool contains = false;
                        for (var j = 0; j < y.Count; j++)
                        {
                            if (!used[j] && m_comparer.Equals(itemX, y[j]))
                            {
                                used[j] = true;
                                contains = true;
                                break;
                            }
                        }
                        if (!contains)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }

            public int GetHashCode(TColl list)
            {
                // Count is the one property that lists equal in any order are sure to share, so it
                // keeps the hash consistent with Equals.
                return list.Count;
            }
        }

        public static IEqualityComparer<TColl> GetComparerIgnoreOrder<TColl, T>(IEqualityComparer<T> itemComparer = null)
            where TColl : IList<T>
        {
            return new CollectionComparerIgnoreOrder<TColl, T>(itemComparer);
        }

        public static List<List<T>> Split<T>(this List<T> list, int splitCount)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (splitCount <= 0)
            {
                throw new ArgumentException("Must be more then zero", "splitCount");
            }
            // The initial capacity is the number of full chunks, and TrimExcess later drops spare
            // room. Example: 7 items with splitCount 3 give chunks of 3, 3 and 1.
            var result = new List<List<T>>(list.Count/splitCount);
            List<T> item = null;
            foreach (var i in list)
            {
                // A new chunk starts on the first item and whenever the current chunk is full. An
                // empty list gives an empty result.
                if (item == null || item.Count == splitCount)
                {
                    item = new List<T>();
                    result.Add(item);
                }
                item.Add(i);
            }
            result.TrimExcess();
            return result;
        }

        public static bool EqualsByItems<T>(this IEnumerable<T> one, IEnumerable<T> other)
        {
            // The same reference, including two nulls, counts as equal.
            if (one == other)
                return true;
            if (one == null || other == null)
                return false;
            using (var e1 = one.GetEnumerator())
            using (var e2 = other.GetEnumerator())
            {
                while (true)
                {
                    // Both enumerators advance together, and finishing at different times means
                    // the lengths differ. Items are compared with static object.Equals, which
                    // treats two nulls as equal and otherwise calls the first item's Equals.
                    bool m1 = e1.MoveNext();
                    bool m2 = e2.MoveNext();
                    if (m1 != m2)
                    {
                        return false;
                    }
                    if (!m1)
                    {
                        break;
                    }
                    if (!Equals(e1.Current, e2.Current))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public static int GetHashCodeByItems<T>(this IEnumerable<T> one)
        {
            if (one == null)
                return 0;
            var code = 0;
            foreach (var item in one)
            {
                // Order matters here, unlike in the list comparer's hash. A null sequence and an
                // empty one both give 0, and null items count as 0.
                code = (code*397) ^ (item == null ? 0 : item.GetHashCode());
            }
            return code;
        }
    }
}
