using System;
using SolveLix.CodeCruiser.Data.Contracts.Properties;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    using Resources = SolveLix.CodeCruiser.Data.Contracts.Properties.Resources;

    /// <summary>
    /// A functional permission class to allow system compare a permission is provided by parent or not.
    /// It is internal read only functional permission.
    /// </summary>
    [Serializable]
    public sealed class InheritedPermission : Permission
    {
        /// <summary>
        /// A fixed Guid marks this permission; it must not match the Guid of any other functional
        /// permission.
        /// </summary>
        private InheritedPermission() : base(new Guid("00000000-0000-0000-0000-000000000002"))
        {
        }

        public override PermissionFunctionalType FunctionalType => PermissionFunctionalType.Inherited;


        public override string GetDescription() => Resources.InheritedPermissionDescription;

        /// <summary>
        /// The single shared instance; the constructor is private, so no other instance can be
        /// created.
        /// </summary>
        public static readonly InheritedPermission Instance = new InheritedPermission();
    }
}
