/*
 * Builds a new PostgreSQL index-settings view model around a given index-settings model on every
 * Create call.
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

/// <summary>
/// Consumers resolve this class through
/// IDataObjectIndexSettingsViewModelFactory&lt;PostgreSQLDataObjectIndexSettingsViewModel&gt; with
/// scoped lifetime.
/// </summary>
internal sealed class PostgreSQLDataObjectIndexSettingsViewModelFactory : IDataObjectIndexSettingsViewModelFactory<PostgreSQLDataObjectIndexSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public PostgreSQLDataObjectIndexSettingsViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Explicitly implemented, so callers must hold the interface type. The model is passed
    /// straight to the view-model constructor without any check here.
    /// </summary>
    PostgreSQLDataObjectIndexSettingsViewModel IDataObjectIndexSettingsViewModelFactory<PostgreSQLDataObjectIndexSettingsViewModel>.Create(IDatabaseDataObjectIndexSettings model)
    {
        return new PostgreSQLDataObjectIndexSettingsViewModel(model);
    }
}
