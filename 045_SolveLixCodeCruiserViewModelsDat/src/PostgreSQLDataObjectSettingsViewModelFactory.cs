/*
 * Produces a fresh PostgreSQL data-object settings view model for each data-object settings model
 * it is given.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;

internal sealed class PostgreSQLDataObjectSettingsViewModelFactory : IDataObjectSettingsViewModelFactory<PostgreSQLDataObjectSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public PostgreSQLDataObjectSettingsViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Explicit interface implementation; the model goes unchanged into the view-model constructor.
    /// </summary>
    PostgreSQLDataObjectSettingsViewModel IDataObjectSettingsViewModelFactory<PostgreSQLDataObjectSettingsViewModel>.Create(IDatabaseDataObjectSettings model)
    {
        return new PostgreSQLDataObjectSettingsViewModel(model);
    }
}
