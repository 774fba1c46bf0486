/*
 * Builds a 20-character random salt by Base64-encoding 20 cryptographically random bytes and
 * removing the '+', '/' and '=' characters.
 */
using System;
using System.Security.Cryptography;

namespace SolveLix.CodeCruiser.Data.Security
{
    internal static class PasswordSaltGenerator
    {
        public static string Generate()
        {
            var bytes = new byte[20];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            var result = Convert.ToBase64String(bytes)
                .Replace("+", string.Empty)
                .Replace("/", string.Empty)
                .Replace("=", string.Empty);
            // The 20 bytes encode to 28 characters, one of them '=' padding, and the first 20 that
            // remain are kept.
            return result.Substring(0, 20);
        }
    }
}
