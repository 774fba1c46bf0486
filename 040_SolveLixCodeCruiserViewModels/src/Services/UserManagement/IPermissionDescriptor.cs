/*
 * Describes a permission by name, description and entity strings, paired with a factory returning
 * UserGlobalPermission.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IPermissionDescriptor : IModelFactory<IPermissionFactory>
    {
        string Name { get; }
        string Description { get; }
        IEnumerable<string> Entities { get; }
    }
}
