/*
 * Concatenates two arrays into a new array, except that a null or empty first array makes it
 * return the second array itself.
 */
using System.Collections.Generic;

namespace BusinessFramework.Contracts.Utils.Collections
{
    public static class ArrayHelper
    {
        public static TValue[] Combine<TValue>(TValue[] one, params TValue[] other)
        {
            if (one == null || one.Length == 0)
                return other;
            var result = new List<TValue>(one.Length + other.Length);
            result.AddRange(one);
            result.AddRange(other);
            return result.ToArray();
        }
    }
}
