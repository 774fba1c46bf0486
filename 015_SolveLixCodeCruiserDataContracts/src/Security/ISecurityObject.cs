/*
 * An object with permissions and additional database mappings. It looks a permission up by kind,
 * with checkReadPermission defaulting to false, and lists its permissions and holders.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    public interface ISecurityObject : IAdditionalDbMapping
    {
        Permission GetPermission(SecurityPermission permission, bool checkReadPermission = false);

        IEnumerable<Permission> Permissions { get; }

        IEnumerable<IPermissionHolder> GetPermissionHolders();
    }
}
