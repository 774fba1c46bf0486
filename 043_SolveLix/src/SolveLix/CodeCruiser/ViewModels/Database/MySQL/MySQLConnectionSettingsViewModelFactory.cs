/*
 * Builds MySQL connection-settings view models from a connection settings model and a platform
 * manager supplied by the caller. It also pulls the command factory and windows service from the
 * injected provider on each call.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

internal sealed class MySQLConnectionSettingsViewModelFactory : IConnectionSettingsViewModelFactory<MySQLConnectionSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public MySQLConnectionSettingsViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    MySQLConnectionSettingsViewModel IConnectionSettingsViewModelFactory<MySQLConnectionSettingsViewModel>.Create(IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager)
    {
        // GetRequiredService throws if either service is unregistered, so a missing registration
        // fails here at Create time.
        return new MySQLConnectionSettingsViewModel(model, databasePlatformManager, _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>());
    }
}
