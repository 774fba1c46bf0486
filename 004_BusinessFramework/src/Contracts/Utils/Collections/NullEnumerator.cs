/*
 * Provides one shared enumerator per item type that is always past the end. MoveNext returns
 * false, Reset and Dispose do nothing, and reading Current throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace BusinessFramework.Contracts.Utils.Collections
{
    [Serializable]
    public class NullEnumerator<T> : IEnumerator<T>
    {
        private const string EXCEPTION_MSG = "Not supported in null enumerator";

        /// <summary>
        /// It keeps no position, so this single instance can serve any number of loops at once.
        /// </summary>
        private static readonly NullEnumerator<T> ms_instance = new NullEnumerator<T>();

        private NullEnumerator()
        {
        }

        public static NullEnumerator<T> Instance
        {
            [DebuggerStepThrough]
            get { return ms_instance; }
        }

        #region IEnumerator<T> Members

        T IEnumerator<T>.Current
        {
            // Current is never valid because MoveNext never succeeds.
            get { throw new NotSupportedException(EXCEPTION_MSG); }
        }

        void IDisposable.Dispose()
        {
        }

        #endregion

        #region IEnumerator Members

        object IEnumerator.Current
        {
            get { throw new NotSupportedException(EXCEPTION_MSG); }
        }

        bool IEnumerator.MoveNext()
        {
            return false;
        }

        void IEnumerator.Reset()
        {
        }

        #endregion
    }
}
