/*
 * Creates a MySQL relation-settings view model around a relation settings model. Create is an
 * explicit interface implementation, reachable only through the relation-settings factory
 * interface.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

internal sealed class MySQLDataObjectRelationSettingsViewModelFactory : IDataObjectRelationSettingsViewModelFactory<MySQLDataObjectRelationSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public MySQLDataObjectRelationSettingsViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// A fresh view model is returned on each call.
    /// </summary>
    MySQLDataObjectRelationSettingsViewModel IDataObjectRelationSettingsViewModelFactory<MySQLDataObjectRelationSettingsViewModel>.Create(IDatabaseDataObjectRelationSettings model)
    {
        return new MySQLDataObjectRelationSettingsViewModel(model);
    }
}
