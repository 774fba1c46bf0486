using System.Security.Cryptography;

namespace SolveLix.Common.Cryptography
{
    /// <summary>
    /// Windows data protection bound to the current user: only the same user on the same machine
    /// can unprotect the bytes.
    /// </summary>
    public static class DataProtectionExtensions
    {
        public static byte[] Protect(this byte[] data) =>
            ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser);

        public static byte[] Unprotect(this byte[] data) =>
            ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
    }

    /// <summary>
    /// Windows data protection bound to the machine: any user of this machine can unprotect the
    /// bytes, no other machine can.
    /// </summary>
    public static class MachineBoundProtection
    {
        public static byte[] Protect(byte[] data) =>
            ProtectedData.Protect(data, null, DataProtectionScope.LocalMachine);

        public static byte[] Unprotect(byte[] data) =>
            ProtectedData.Unprotect(data, null, DataProtectionScope.LocalMachine);
    }
}
