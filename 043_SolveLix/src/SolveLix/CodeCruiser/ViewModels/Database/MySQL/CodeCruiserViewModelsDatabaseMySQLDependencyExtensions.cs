/*
 * Registers the MySQL view-model factories and the MySQL view-model manager with a Microsoft
 * dependency injection service collection. The first six registrations map factory contracts, each
 * closed over a MySQL view-model type, to their MySQL implementations with a scoped lifetime. The
 * next two map the parameterless IFactory contract for the two overview view models, also scoped.
 * The manager is registered as a singleton under IDatabaseViewModelManager, so one instance serves
 * every consumer of the root provider.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Database.MySQL;
using SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import;
using SolveLix.Common;
using Microsoft.Extensions.DependencyInjection;

// ReSharper disable once CheckNamespace
namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

public static class CodeCruiserViewModelsDatabaseMySQLDependencyExtensions
{
    /// <summary>
    /// Uses Add rather than TryAdd, so calling this method twice adds duplicate descriptors.
    /// Resolving a single service then returns the last registration, while resolving IEnumerable
    /// of the contract returns all of them.
    /// </summary>
    public static void AddCodeCruiserViewModelsDatabaseMySQLDependencies(this IServiceCollection services)
    {
        // -------------------------------------------
        //  Factories
        // -------------------------------------------

        services.Add(new ServiceDescriptor(typeof(IFieldViewModelFactory<MySQLFieldViewModel>), typeof(MySQLFieldViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IDataObjectSettingsViewModelFactory<MySQLDataObjectSettingsViewModel>), typeof(MySQLDataObjectSettingsViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IDataObjectIndexSettingsViewModelFactory<MySQLDataObjectIndexSettingsViewModel>), typeof(MySQLDataObjectIndexSettingsViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IDataObjectRelationSettingsViewModelFactory<MySQLDataObjectRelationSettingsViewModel>), typeof(MySQLDataObjectRelationSettingsViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IConnectionSettingsViewModelFactory<MySQLConnectionSettingsViewModel>), typeof(MySQLConnectionSettingsViewModelFactory), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IDatabasePlatformSettingsViewModelFactory<MySQLPlatformSettingsViewModel>), typeof(MySQLPlatformSettingsViewModelFactory), ServiceLifetime.Scoped));

        // -------------------------------------------
        //  Factories
        // -------------------------------------------

        services.Add(new ServiceDescriptor(typeof(IFactory<MySQLSelectedObjectsOverviewViewModel>), typeof(MySQLSelectedObjectsOverviewViewModelFactory), ServiceLifetime.Scoped));
        // Consumers must request IFactory of the exact MySQL overview type; the factory classes
        // are internal, so they can only be reached through these contracts.
        services.Add(new ServiceDescriptor(typeof(IFactory<MySQLSelectedRelationsOverviewViewModel>), typeof(MySQLSelectedRelationsOverviewViewModelFactory), ServiceLifetime.Scoped));

        // -------------------------------------------
        //  Managers
        // -------------------------------------------

        services.Add(new ServiceDescriptor(typeof(IDatabaseViewModelManager), typeof(MySQLViewModelManager), ServiceLifetime.Singleton));
    }
}
