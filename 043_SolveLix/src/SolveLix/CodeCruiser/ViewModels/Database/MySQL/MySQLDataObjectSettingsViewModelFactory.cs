/*
 * Creates a MySQL data-object settings view model from a data-object settings model. Create is an
 * explicit interface implementation, so it is reachable only through the factory interface.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

internal sealed class MySQLDataObjectSettingsViewModelFactory : IDataObjectSettingsViewModelFactory<MySQLDataObjectSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public MySQLDataObjectSettingsViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Each call wraps the given model in a new view model.
    /// </summary>
    MySQLDataObjectSettingsViewModel IDataObjectSettingsViewModelFactory<MySQLDataObjectSettingsViewModel>.Create(IDatabaseDataObjectSettings model)
    {
        return new MySQLDataObjectSettingsViewModel(model);
    }
}
