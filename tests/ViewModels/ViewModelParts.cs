/*
 * An extension method that fills a service collection with the dependency registrations the
 * designer's view models need, with PostgreSQL as the database engine, so tests can resolve real
 * view models. Tests call it first and then add or replace services. SolutionTreeTests does this
 * for settings, the tree module and the windows service.
 */
using CodeCruiser.Tests.Desktop;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.AiGeneration;
using SolveLix.CodeCruiser.Compare;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Legacy;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.CodeCruiser.Services;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Sql;
using SolveLix.CodeCruiser.Translation;
using SolveLix.CodeCruiser.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Contracts;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;
using SolveLix.Common;
using SolveLix.Compare;
using SolveLix.Dapper;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;
using SolveLix.ViewModels;

namespace CodeCruiser.Tests.ViewModels;

/// <summary>
/// The registrations of the parts the designer's view models reach (PostgreSQL as the engine), as
/// the program makes them, with the desktop's stand-ins.
/// </summary>
internal static class ViewModelParts
{
    /// <summary>
    /// Returns the same collection, so a caller can chain RemoveAll and AddSingleton after it to
    /// swap single services.
    /// </summary>
    public static IServiceCollection AddViewModelParts(this IServiceCollection services)
    {
        services.AddCommonDependencies();
        services.AddDapperDependencies();
        services.AddDatabaseContractsDependencies();
        services.AddDatabaseDependencies();
        services.AddDatabasePostgreSQLDependencies();
        services.AddCodeCruiserDataContractsDependencies();
        services.AddCodeCruiserDataDependencies();
        services.AddCodeCruiserDataLegacyDependencies();
        services.AddCompareDependencies();
        services.AddCodeCruiserCompareDependencies();
        services.AddCodeCruiserDatabaseContractsDependencies();
        services.AddCodeCruiserDatabasePostgreSQLDependencies();
        services.AddCodeCruiserServicesContractsDependencies();
        services.AddCodeCruiserServicesDependencies();
        services.AddCodeCruiserServicesSqlDependencies();
        services.AddCodeCruiserTranslationDependencies();
        services.AddViewModelsDependencies();
        services.AddCodeCruiserViewModelsContractsDependencies();
        services.AddCodeCruiserViewModelsDatabasePostgreSQLDependencies();
        services.AddCodeCruiserViewModelsDependencies();
        services.AddCodeCruiserAiGenerationDependencies();
        // Comes after the program's parts; when one service of a type is resolved, Microsoft DI
        // takes the last registration, so these win over earlier ones of the same type.
        services.AddDesktopStandIns();
        // As the program's own part (011) does.
        services.AddLogging();
        return services;
    }
}
