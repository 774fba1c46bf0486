/*
 * Creates PostgreSQL platform-settings view models. Each one is built from a connection-settings
 * model rather than from a separate platform-settings model.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;

internal sealed class PostgreSQLPlatformSettingsViewModelFactory : IDatabasePlatformSettingsViewModelFactory<PostgreSQLPlatformSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public PostgreSQLPlatformSettingsViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// The connection-settings model goes directly to the view model, and each call returns a new
    /// instance.
    /// </summary>
    PostgreSQLPlatformSettingsViewModel IDatabasePlatformSettingsViewModelFactory<PostgreSQLPlatformSettingsViewModel>.Create(IDatabaseConnectionSettings model)
    {
        return new PostgreSQLPlatformSettingsViewModel(model);
    }
}
