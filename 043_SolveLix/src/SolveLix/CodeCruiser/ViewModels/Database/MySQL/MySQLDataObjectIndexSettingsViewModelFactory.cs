/*
 * Creates a MySQL index-settings view model around an index settings model. Create is an explicit
 * interface implementation, so callers must hold the factory as the factory interface.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

internal sealed class MySQLDataObjectIndexSettingsViewModelFactory : IDataObjectIndexSettingsViewModelFactory<MySQLDataObjectIndexSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public MySQLDataObjectIndexSettingsViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Each call returns a new view model, and nothing is cached between calls.
    /// </summary>
    MySQLDataObjectIndexSettingsViewModel IDataObjectIndexSettingsViewModelFactory<MySQLDataObjectIndexSettingsViewModel>.Create(IDatabaseDataObjectIndexSettings model)
    {
        return new MySQLDataObjectIndexSettingsViewModel(model);
    }
}
