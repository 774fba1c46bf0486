using System;
using SolveLix.CodeCruiser.Data.Contracts.Properties;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    using Resources = SolveLix.CodeCruiser.Data.Contracts.Properties.Resources;

    /// <summary>
    /// A functional permission class to allow system compare a permission is private(read/create) or not.
    /// It is a constant and singleton read only functional permission.
    /// </summary>
    [Serializable]
    public sealed class PrivatePermission : Permission
    {
        /// <summary>
        /// A fixed Guid marks this permission; it must not match the Guid of any other functional
        /// permission.
        /// </summary>
        private PrivatePermission() : base(new Guid("00000000-0000-0000-0000-000000000004"))
        {
        }

        #region Overrides of Permission

        public override PermissionFunctionalType FunctionalType => PermissionFunctionalType.Private;

        /// <inheritdoc />
        public override string GetDescription() => Resources.PrivatePermissionDescription;

        #endregion

        /// <summary>
        /// The single shared instance; the constructor is private, so no other instance can be
        /// created.
        /// </summary>
        public static readonly PrivatePermission Instance = new PrivatePermission();
    }
}
