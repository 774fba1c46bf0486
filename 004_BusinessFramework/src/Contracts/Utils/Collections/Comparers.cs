/*
 * Hands out comparers that reverse another comparer's ordering by swapping its arguments, which
 * suits sorting in descending order.
 */
using System;
using System.Collections.Generic;

namespace BusinessFramework.Contracts.Utils.Collections
{
    public static class Comparers
    {
        public static IComparer<T> GetBackwardComparer<T>(IComparer<T> comparer)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            return new BackwardComparer<T>(comparer);
        }

        public static IComparer<T> GetDefaultBackwardComparer<T>()
        {
            // Uses Comparer<T>.Default, so T's own ordering is reversed.
            return new BackwardComparer<T>(Comparer<T>.Default);
        }

        internal sealed class BackwardComparer<T> : Comparer<T>
        {
            private readonly IComparer<T> _comparer;

            internal BackwardComparer(IComparer<T> comparer)
            {
                _comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
            }

            public override int Compare(T x, T y)
            {
                // Swapping x and y flips the sign of the result. Under the default int comparer,
                // Compare(1, 2) becomes positive.
                return _comparer.Compare(y, x);
            }
        }
    }
}
