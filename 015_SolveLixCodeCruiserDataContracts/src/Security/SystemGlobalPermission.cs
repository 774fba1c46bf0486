using System;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    /// <summary>
    /// A content permission definition for system created permission
    /// </summary>
    [Serializable]
    public sealed class SystemGlobalPermission : GlobalPermission
    {
        /// <summary>
        /// Internal use only, do not invoke
        /// </summary>
        [JsonConstructor]
        public SystemGlobalPermission(Guid guid) : base(guid)
        {
        }

        /// <summary>
        /// Leaves the Guid to the base Permission constructor; the Guid constructor above keeps a
        /// stored one.
        /// </summary>
        public SystemGlobalPermission()
        {
        }

        /// <summary>
        /// Only settable here; GlobalPermission has no such member, so only system permissions
        /// carry it.
        /// </summary>
        [Browsable(false)]
        public int PredefinedId
        {
            get => _predefinedId;
            set => _predefinedId = value;
        }


        /// <summary>
        /// The only override that makes IsSystem true, which marks this permission as created by
        /// the system.
        /// </summary>
        [Browsable(false)]
        public override bool IsSystem => true;

        private int _predefinedId;
    }
}
