/*
 * Creates the MySQL platform-settings view model. It is built from IDatabaseConnectionSettings,
 * the same model type that the connection-settings factory receives.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

internal sealed class MySQLPlatformSettingsViewModelFactory : IDatabasePlatformSettingsViewModelFactory<MySQLPlatformSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public MySQLPlatformSettingsViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Each call wraps the given connection settings in a new view model.
    /// </summary>
    MySQLPlatformSettingsViewModel IDatabasePlatformSettingsViewModelFactory<MySQLPlatformSettingsViewModel>.Create(IDatabaseConnectionSettings model)
    {
        return new MySQLPlatformSettingsViewModel(model);
    }
}
