/*
 * Creates a new UserManagementService on each call. It is given four services from the provider:
 * the solution map view model, the control set holder, the control properties service and the
 * windows service.
 */
using System;

using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Services.UserManagement;
using SolveLix.Services.Contracts.Windows;

using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class UserManagementServiceFactory(IServiceProvider provider) : IUserManagementServiceFactory
    {
        private readonly IServiceProvider _provider = provider;

        UserManagementService IUserManagementServiceFactory.Create()
        {
            // The argument order must match the UserManagementService constructor. The services
            // are resolved per call, so a missing registration only shows up when Create runs, as
            // an InvalidOperationException.
            return new UserManagementService(
                _provider.GetRequiredService<SolutionMapViewModel>(),
                _provider.GetRequiredService<IControlSetHolder>(),
                _provider.GetRequiredService<IControlPropertiesService>(),
                _provider.GetRequiredService<IWindowsService>());
        }
    }
}
