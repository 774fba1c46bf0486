/*
 * Creates a UserGlobalPermission, looking data sources up by string key through the supplied
 * callback.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IPermissionFactory
    {
        UserGlobalPermission Create(Func<string, IDataSource> dataSourceProvider);
    }
}
