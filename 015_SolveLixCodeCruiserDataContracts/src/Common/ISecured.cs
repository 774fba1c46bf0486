/*
 * Exposes a security object and resolves the permission holder for a given security permission.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public interface ISecured
    {
        ISecurityObject Security { get; }
        
        IPermissionHolder ResolvePermissionHolder(SecurityPermission permission);
    }
}
