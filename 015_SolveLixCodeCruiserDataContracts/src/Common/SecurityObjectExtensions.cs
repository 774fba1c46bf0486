/*
 * Checks whether all, or any, of a list of permissions on a security object have the Private
 * functional type.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public static class SecurityObjectExtensions
    {
        /// <summary>
        /// There is no early exit, so every permission is checked, and an empty list gives true.
        /// Example: Read is private and Write is not, so the result is true &amp; false = false.
        /// </summary>
        public static bool IsAllPrivate(this ISecurityObject value, params SecurityPermission[] permissions)
        {
            var res = true;
            foreach (var permission in permissions)
            {
                res &= value.IsPrivate(permission);
            }
            return res;
        }

        /// <summary>
        /// Like the above for a secured object; a permission it does not hold counts as not private.
        /// </summary>
        public static bool IsAllPrivate(this ISecured value, params SecurityPermission[] permissions) =>
            permissions.All(permission => value.IsPrivate(permission) == true);

        /// <summary>
        /// An empty list gives false, and a single private permission is enough to give true.
        /// </summary>
        public static bool IsAnyPrivate(this ISecurityObject value, params SecurityPermission[] permissions)
        {
            var res = false;
            foreach (var permission in permissions)
            {
                res |= value.IsPrivate(permission);
            }
            return res;
        }

        /// <summary>
        /// A null object yields null from the ?. chain, which compares unequal to Private, so a
        /// null object counts as not private.
        /// </summary>
        private static bool IsPrivate(this ISecurityObject value, SecurityPermission permission) =>
            value?.GetPermission(permission).FunctionalType == PermissionFunctionalType.Private;
    }
}
