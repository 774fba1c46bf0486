/*
 * Generates a random three-byte color with at least one byte above 200, drawn from one shared
 * Random instance.
 */
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Common
{
    internal static class ColorsHelper
    {
        private static readonly Random Random = new();

        internal static byte[] GetDefaultImageColor()
        {
            byte[] data = new byte[3];
            Random.NextBytes(data);

            // Rejects dim draws; each retry redraws all three bytes until one exceeds 200.
            while (!data.Any(c => c > 200))
            {
                Random.NextBytes(data);
            }

            return data;
        }
    }
}
