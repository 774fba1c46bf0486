using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    /// <summary>
    /// A content permission definition for user created permission
    /// </summary>
    [Serializable]
    public sealed class UserGlobalPermission : GlobalPermission
    {
        /// <summary>
        /// Internal use only, do not invoke
        /// </summary>
        [JsonConstructor]
        public UserGlobalPermission(Guid guid) : base(guid)
        {
        }

        /// <summary>
        /// Leaves the Guid to the base Permission constructor; the Guid constructor above keeps a
        /// stored one.
        /// </summary>
        public UserGlobalPermission()
        {
        }
    }
}
