/*
 * Creates PostgreSQL connection-settings view models. The caller's model and platform manager are
 * passed through, while the command factory and windows service are resolved from the injected
 * provider on every call.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;

internal sealed class PostgreSQLConnectionSettingsViewModelFactory : IConnectionSettingsViewModelFactory<PostgreSQLConnectionSettingsViewModel>
{
    private readonly IServiceProvider _provider;


    public PostgreSQLConnectionSettingsViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Being an explicit interface implementation, Create can only be called through the factory
    /// interface. GetRequiredService throws InvalidOperationException if either service is not
    /// registered.
    /// </summary>
    PostgreSQLConnectionSettingsViewModel IConnectionSettingsViewModelFactory<PostgreSQLConnectionSettingsViewModel>.Create(IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager)
    {
        return new PostgreSQLConnectionSettingsViewModel(model, databasePlatformManager, _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>());
    }
}
