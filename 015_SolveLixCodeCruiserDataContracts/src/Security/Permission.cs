using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    /// <summary>
    /// Base of every permission a secured object can hold; the kind is told by FunctionalType.
    /// </summary>
    [Serializable]
    public abstract class Permission
    {
        protected Permission(Guid guid)
        {
            Guid = guid;
        }

        protected Permission() : this(Guid.NewGuid())
        {
        }

        public Guid Guid { get; private set; }

        public abstract PermissionFunctionalType FunctionalType { get; }

        public abstract string GetDescription();

        public static void SetGuid(Permission permission, Guid guid) => permission.Guid = guid;
    }
}
