using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Common
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Each defined non-zero value of T whose bits are all set in the value.
        /// </summary>
        public static IEnumerable<T> GetFlags<T>(this Enum value) where T : struct, Enum
        {
            return Enum.GetValues<T>().Where(f => Convert.ToUInt64(f) != 0 && value.HasFlag(f));
        }
    }
}
