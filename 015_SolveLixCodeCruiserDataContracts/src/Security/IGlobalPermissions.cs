/*
 * Exposes the read-only collection of global permissions.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    public interface IGlobalPermissions
    {
        IReadOnlyCollection<GlobalPermission> GlobalPermissions { get; }
    }
}
