/*
 * Registers the PostgreSQL view-model factories and the PostgreSQL database view-model manager in
 * a dependency-injection container. Each factory is added under its generic factory interface,
 * closed over the PostgreSQL view-model type. For example, asking for
 * IFieldViewModelFactory<PostgreSQLFieldViewModel> yields PostgreSQLFieldViewModelFactory. Call it
 * before the service provider is built, because a provider does not see registrations added after
 * it was built.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import;
using SolveLix.Common;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;

/// <summary>
/// Extension methods for <see cref="IServiceCollection"/>
/// </summary>
public static class CodeCruiserViewModelsDatabasePostgreSQLDependencyExtensions
{
    /// <summary>
    /// Adds CodeCruiser ViewModelsto PostgreSQL dependencies to the container.
    /// </summary>
    /// <param name="services">The target service container</param>
    public static void AddCodeCruiserViewModelsDatabasePostgreSQLDependencies(this IServiceCollection services)
    {
        // Scoped lifetime gives each DI scope its own factory instance. The IServiceProvider
        // injected into that instance is the scope's provider, so services the factory resolves
        // later come from the same scope.
        services.Add(new ServiceDescriptor(typeof(IConnectionSettingsViewModelFactory<PostgreSQLConnectionSettingsViewModel>), typeof(PostgreSQLConnectionSettingsViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IDataObjectIndexSettingsViewModelFactory<PostgreSQLDataObjectIndexSettingsViewModel>), typeof(PostgreSQLDataObjectIndexSettingsViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IDataObjectRelationSettingsViewModelFactory<PostgreSQLDataObjectRelationSettingsViewModel>), typeof(PostgreSQLDataObjectRelationSettingsViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IDataObjectSettingsViewModelFactory<PostgreSQLDataObjectSettingsViewModel>), typeof(PostgreSQLDataObjectSettingsViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IFieldViewModelFactory<PostgreSQLFieldViewModel>), typeof(PostgreSQLFieldViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IDatabasePlatformSettingsViewModelFactory<PostgreSQLPlatformSettingsViewModel>), typeof(PostgreSQLPlatformSettingsViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IFactory<PostgreSQLSelectedObjectsOverviewViewModel>), typeof(PostgreSQLSelectedObjectsOverviewViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IFactory<PostgreSQLSelectedRelationsOverviewViewModel>), typeof(PostgreSQLSelectedRelationsOverviewViewModelFactory), ServiceLifetime.Scoped));

        // As a singleton, one manager is shared by the root provider. services.Add appends, so if
        // another IDatabaseViewModelManager is registered later, that later registration wins when
        // a single instance is resolved.
        services.Add(new ServiceDescriptor(typeof(IDatabaseViewModelManager), typeof(PostgreSQLViewModelManager), ServiceLifetime.Singleton));
    }
}
