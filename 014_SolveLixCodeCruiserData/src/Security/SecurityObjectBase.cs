/*
 * Builds an object's permissions from the holders its subclass supplies, finding one holder per
 * SecurityPermission type. Subclasses also supply the extra database name-to-Guid mappings.
 */
namespace SolveLix.CodeCruiser.Data.Security;

using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.Objects;
using Contracts.Security;

[Serializable]
public abstract class SecurityObjectBase : ISecurityObject, IAdditionalDbMapping
{
    /// <summary>
    /// Includes every holder, so duplicate types each appear.
    /// </summary>
    IEnumerable<Permission> ISecurityObject.Permissions => GetPermissionHolders().Select(h => h.Permission);

    public Permission? GetPermission(SecurityPermission permission, bool checkReadPermission = false)
    {
        // The guarded arm must come first: with checkReadPermission set and a private Read holder,
        // Update and Delete return PrivatePermission whatever their own holders say; otherwise
        // they fall to the lookup arm.
        return permission switch
        {
            SecurityPermission.Update or SecurityPermission.Delete when
                checkReadPermission && PrivatePermission.Instance.Equals(GetPermissionHolder(SecurityPermission.Read)?.Permission)
                => PrivatePermission.Instance,
            SecurityPermission.Access or SecurityPermission.Create or SecurityPermission.Read or SecurityPermission.Update or SecurityPermission.Delete or SecurityPermission.PrivateToggle
                or SecurityPermission.Execute or SecurityPermission.List or SecurityPermission.Options or SecurityPermission.FullAccess or SecurityPermission.NoAccess =>
                GetPermissionHolder(permission)?.Permission,
            _ => throw new ArgumentOutOfRangeException(nameof(permission), permission, null)
        };
    }

    /// <summary>
    /// Only the first holder of a type counts; none gives null.
    /// </summary>
    internal IPermissionHolder? GetPermissionHolder(SecurityPermission permission) => GetPermissionHolders().FirstOrDefault(h => h.Type == permission);

    public abstract IEnumerable<IPermissionHolder> GetPermissionHolders();

    // Before 8.1, permissions are stored in DB directly
    // Since 8.1, GUID is stored in DB for auto-generated permissions
    public abstract IEnumerable<KeyValuePair<string, Guid>> GetAdditionalDbMappings();
    public abstract void SetAdditionalDbMappings(List<KeyValuePair<string, Guid>> mappings);
}
