/*
 * Provides one shared, always-empty dictionary per key and value type, for places that need an
 * IDictionary but have no entries. Queries report absence, and Remove and Clear do nothing. Adds
 * and indexer access throw NotSupportedException. Enumeration goes through the shared
 * NullEnumerator, and Keys and Values come from NullList instances. All members are implemented
 * explicitly, so they are reached only through the interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace BusinessFramework.Contracts.Utils.Collections
{
    [Serializable]
    public class NullDictionary<T, Y> : IDictionary<T, Y>
    {
        private const string EXCEPTION_MSG = "Not supported in null dictionary";

        /// <summary>
        /// The private constructor leaves Instance as the only object of this type.
        /// </summary>
        private NullDictionary()
        {
        }

        /// <summary>
        /// Holds no entries and no per-instance state, so one instance per type pair serves every
        /// caller.
        /// </summary>
        private static readonly NullDictionary<T, Y> ms_instance = new NullDictionary<T, Y>();

        public static NullDictionary<T, Y> Instance
        {
            [DebuggerStepThrough]
            get { return ms_instance; }
        }

        #region IDictionary<T,Y> Members

        void IDictionary<T, Y>.Add(T key, Y value)
        {
            throw new NotSupportedException(EXCEPTION_MSG);
        }

        bool IDictionary<T, Y>.ContainsKey(T key)
        {
            return false;
        }

        ICollection<T> IDictionary<T, Y>.Keys
        {
            get { return NullList<T>.Instance; }
        }

        bool IDictionary<T, Y>.Remove(T key)
        {
            return false;
        }

        bool IDictionary<T, Y>.TryGetValue(T key, out Y value)
        {
            // The out value is set to default(Y), such as null or 0, since an out parameter must
            // be assigned.
            value = default(Y);
            return false;
        }

        ICollection<Y> IDictionary<T, Y>.Values
        {
            get { return NullList<Y>.Instance; }
        }

        Y IDictionary<T, Y>.this[T key]
        {
            // Reading throws NotSupportedException rather than KeyNotFoundException, so callers
            // probe with TryGetValue or ContainsKey instead.
            get { throw new NotSupportedException(EXCEPTION_MSG); }
            set { throw new NotSupportedException(EXCEPTION_MSG); }
        }

        #endregion

        #region ICollection<KeyValuePair<T,Y>> Members

        void ICollection<KeyValuePair<T, Y>>.Add(KeyValuePair<T, Y> item)
        {
            throw new NotSupportedException(EXCEPTION_MSG);
        }

        void ICollection<KeyValuePair<T, Y>>.Clear()
        {
        }

        bool ICollection<KeyValuePair<T, Y>>.Contains(KeyValuePair<T, Y> item)
        {
            return false;
        }

        /// <summary>
        /// Nothing is copied, which matches a Count of 0.
        /// </summary>
        void ICollection<KeyValuePair<T, Y>>.CopyTo(KeyValuePair<T, Y>[] array, int arrayIndex)
        {
        }

        int ICollection<KeyValuePair<T, Y>>.Count
        {
            get { return 0; }
        }

        bool ICollection<KeyValuePair<T, Y>>.IsReadOnly
        {
            // Reporting read-only tells callers in advance that Add will throw.
            get { return true; }
        }

        bool ICollection<KeyValuePair<T, Y>>.Remove(KeyValuePair<T, Y> item)
        {
            return false;
        }

        #endregion

        #region IEnumerable<KeyValuePair<T,Y>> Members

        IEnumerator<KeyValuePair<T, Y>> IEnumerable<KeyValuePair<T, Y>>.GetEnumerator()
        {
            return NullEnumerator<KeyValuePair<T, Y>>.Instance;
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return NullEnumerator<KeyValuePair<T, Y>>.Instance;
        }

        #endregion
    }
}
