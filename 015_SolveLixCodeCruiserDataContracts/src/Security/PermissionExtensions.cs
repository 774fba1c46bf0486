using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Properties;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    /// <summary>
    /// Tests the permission states of secured objects by their functional type.
    /// </summary>
    public static class PermissionExtensions
    {
        /// <summary>
        /// Return true if permission type is <see cref="PermissionFunctionalType.Private"/>.
        /// </summary>
        /// <param name="secured"></param>
        /// <returns></returns>
        public static bool IsPrivate(this ISecured secured)
        {
            // All() is true on an empty Permissions list, so an object with no permissions counts
            // as private.
            if (secured.Security.All(PermissionFunctionalType.Private))
            {
                return true;
            }

            var readPermission = secured.Security.GetPermission(SecurityPermission.Read, false);

            var createPermission = secured.Security.GetPermission(SecurityPermission.Create, false);

            // When both permissions exist, the object is private only if both are; if Create is
            // missing, Read alone decides.
            if (createPermission != null && readPermission != null)
            {
                return createPermission.FunctionalType == PermissionFunctionalType.Private &&
                       readPermission.FunctionalType == PermissionFunctionalType.Private;
            }


            // A missing Read permission gives false.
            return readPermission is { FunctionalType: PermissionFunctionalType.Private };
        }


        /// <summary>
        /// Return true if provided permission type is <see cref="PermissionFunctionalType.Private"/>.
        /// </summary>
        /// <param name="secured"></param>
        /// <param name="permission">Target permission type to determine is private or not.</param>
        /// <returns></returns>
        public static bool? IsPrivate(this ISecured secured, SecurityPermission permission)
        {
            // Returns null when the object has no permission of the requested kind.
            var perm = secured.Security.GetPermission(permission, false);

            if (perm == null)
            {
                return null;
            }

            // Create and Execute are judged on their own. Any other kind is also private when Read
            // is private.
            if (permission is SecurityPermission.Create or SecurityPermission.Execute)
            {
                return perm.FunctionalType == PermissionFunctionalType.Private;
            }

            return perm.FunctionalType == PermissionFunctionalType.Private ||
                   secured.Security.GetPermission(SecurityPermission.Read, false)?.FunctionalType ==
                   PermissionFunctionalType.Private;
        }


        /// <summary>
        /// If <see cref="PermissionFunctionalType.FromParent"/> means not permitted, any permission other than
        /// <see cref="PermissionFunctionalType.FromParent"/> means permitted.
        /// </summary>
        /// <param name="secured"></param>
        /// <returns></returns>
        public static bool IsEnabled(this ISecured secured)
        {
            // False when there are no permissions, or when every permission is FromParent.
            return secured.Security.Permissions.Any(p => p.FunctionalType != PermissionFunctionalType.FromParent);
        }


        /// <summary>
        /// If <see cref="PermissionFunctionalType.FromParent"/> means not permitted, any permission other than
        /// <see cref="PermissionFunctionalType.FromParent"/> means permitted.
        /// <remarks>If target permission is not exists, will return false.</remarks>
        /// </summary>
        /// <param name="secured"></param>
        /// <param name="permission"></param>
        /// <returns></returns>
        public static bool IsEnabled(this ISecured secured, SecurityPermission permission)
        {
            // A missing permission gives null, and this returns false in that case.
            return secured.Security.GetPermission(permission, false) is
                   { FunctionalType: not PermissionFunctionalType.FromParent };
        }

        /// <summary>
        /// Return true if all permission's functional type are match given <see cref="PermissionFunctionalType"/> type. 
        /// </summary>
        /// <param name="security"></param>
        /// <param name="type">Functional type to determine.</param>
        /// <returns></returns>
        public static bool All(this ISecurityObject security, PermissionFunctionalType type) =>
            security.Permissions.All(p => p.FunctionalType == type);

        /// <summary>
        /// Return true if the permission's functional type is auto generated, global or inherited. 
        /// </summary>
        /// <param name="permission"></param>
        public static bool IsActiveFunctionalType(this Permission permission) =>
            permission != null && (permission is
            {
                // Private and FromParent are not active types. A null permission gives false.
                FunctionalType: PermissionFunctionalType.AutoGenerated or PermissionFunctionalType.Global
                or PermissionFunctionalType.Inherited
            });


        /// <summary>
        /// Return true if all permission's functional type are match given <see cref="PermissionFunctionalType"/> types. 
        /// </summary>
        /// <param name="security"></param>
        /// <param name="types">Functional type to determine.</param>
        /// <returns></returns>
        public static bool All(this ISecurityObject security, params PermissionFunctionalType[] types) => 
            security.Permissions.All(p => types.Contains(p.FunctionalType));

        /// <summary>
        /// Return true if any permission's functional type are match given <see cref="PermissionFunctionalType"/> type. 
        /// </summary>
        /// <param name="security"></param>
        /// <param name="type">Functional type to determine.</param>
        /// <returns></returns>
        public static bool Any(this ISecurityObject security, PermissionFunctionalType type) =>
            security.Permissions.Any(p => p.FunctionalType == type);

        /// <summary>
        /// Return true if any permission's functional type are match given <see cref="PermissionFunctionalType"/> types. 
        /// </summary>
        /// <param name="security"></param>
        /// <param name="types">Functional type to determine.</param>
        /// <returns></returns>
        public static bool Any(this ISecurityObject security, params PermissionFunctionalType[] types) => 
            security.Permissions.Any(p => types.Contains(p.FunctionalType));
    }
}
