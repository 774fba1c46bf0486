using System;
using System.Text;
using SolveLix.Common.Cryptography;

namespace SolveLix.CodeCruiser.Services.Contracts.Settings
{
    public sealed class SignInMetadata : ISettingsData
    {
        #region ISettingsData Implementation

        /// <summary>
        /// item version
        /// </summary>
        public Version Version { get; set; }

        #endregion

        /// <summary>
        /// Last signed in login.
        /// </summary>
        public string Login { get; set; }

        /// <summary>Gets or sets protected password.</summary>
        public string ProtectedPassword { get; set; }

        /// <summary>
        /// Flag indicator what user has selected checkbox 'Remember my password'.
        /// </summary>
        public bool SavePassword { get; set; }

        /// <summary>
        /// Invokes protection of supplied password.
        /// </summary>
        public void ProtectPassword(string password)
        {
            // Password bytes are UTF-8 encoded, protected, then stored as Base64; a null password
            // clears the stored value.
            ProtectedPassword = password != null
                ? Convert.ToBase64String(Encoding.UTF8.GetBytes(password).Protect())
                : null;
        }

        /// <summary>
        /// Invokes unprotection of current <see cref="ProtectedPassword"/>.
        /// </summary>
        public string UnprotectPassword()
        {
            // Corrupt Base64 or data that cannot be unprotected, for example data saved under
            // another user, yields null instead of throwing.
            try
            {
                return ProtectedPassword != null
                    ? Encoding.UTF8.GetString(Convert.FromBase64String(ProtectedPassword).Unprotect())
                    : null;
            }
            catch
            {
                return null;
            }
        }
    }
}
