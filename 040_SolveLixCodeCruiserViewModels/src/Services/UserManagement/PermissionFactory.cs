/*
 * Creates a global user permission from a descriptor and grants it read, update, create and delete
 * on each data source the descriptor lists, using a caller-supplied lookup by name.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Security;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement;

internal sealed class PermissionFactory : IPermissionFactory
{
    private readonly IPermissionDescriptor _descriptor;

    public PermissionFactory(IPermissionDescriptor descriptor)
    {
        _descriptor = descriptor;
    }

    /// <summary>
    /// The display name is copied from the descriptor's name, so the two values are the same.
    /// </summary>
    public UserGlobalPermission Create(Func<string, IDataSource?> dataSourceProvider)
    {
        var dataSources = _descriptor.Entities;
        var permission = new UserGlobalPermission
        {
            Name = _descriptor.Name,
            DisplayName = _descriptor.Name,
            Description = _descriptor.Description
        };

        foreach (var dataSourceName in dataSources)
        {
            // A name the provider cannot resolve, or a data source whose security is not a
            // SecurityObject, is skipped silently and is not reported.
            var entity = dataSourceProvider.Invoke(dataSourceName);
            if (entity?.Security is SecurityObject securityObject)
            {
                // All four operations receive the same permission object, so holding it grants
                // full access to the data source.
                securityObject.SetPermission(SecurityPermission.Read, permission);
                securityObject.SetPermission(SecurityPermission.Update, permission);
                securityObject.SetPermission(SecurityPermission.Create, permission);
                securityObject.SetPermission(SecurityPermission.Delete, permission);
            }
        }

        return permission;
    }
}
