/*
 * Supplies one shared empty sequence per item type. Its enumerator is the shared NullEnumerator,
 * so a foreach over it runs zero times and allocates no enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace BusinessFramework.Contracts.Utils.Collections
{
    [Serializable]
    public sealed class NullEnumerable<T> : IEnumerable<T>
    {
        private static readonly NullEnumerable<T> ms_instance = new NullEnumerable<T>();

        public static NullEnumerable<T> Instance
        {
            [DebuggerStepThrough]
            get { return ms_instance; }
        }

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return NullEnumerator<T>.Instance;
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic callers get the same shared enumerator.
            return GetEnumerator();
        }

        #endregion
    }
}
