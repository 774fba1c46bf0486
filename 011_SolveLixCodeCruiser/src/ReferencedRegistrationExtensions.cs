/*
 * Gathers the service registrations of the referenced libraries into one Microsoft dependency
 * injection collection. Each using directive brings in the namespace that holds one of the
 * IServiceCollection extension methods called below, so a directive and its call belong together.
 * AddDependencies is the entry point. It first runs AddReferencedDependencies, which calls each
 * library's registration method in a fixed sequence, and then calls AddCodeCruiserDependencies.
 * Every call changes the same collection that was passed in, and nothing is built or resolved
 * here.
 */
using BusinessFramework.Client.Common;
using BusinessFramework.Client.Connection;
using BusinessFramework.Client.Contracts;
using BusinessFramework.Contracts;
using DirectoryChangeTracker;
using SolveLix.CodeCruiser.AiGeneration;
using SolveLix.CodeCruiser.Compare;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Legacy;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Database.MSSQL;
using SolveLix.CodeCruiser.Database.MySQL;
using SolveLix.CodeCruiser.Database.Oracle;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Images;
using SolveLix.CodeCruiser.Export.Data.Legacy;
using SolveLix.CodeCruiser.Export.Database.MSSQL;
using SolveLix.CodeCruiser.Export.Database.MySQL;
using SolveLix.CodeCruiser.Export.Database.Oracle;
using SolveLix.CodeCruiser.Export.Database.PostgreSQL;
using SolveLix.CodeCruiser.Export.ExportModule.Local;
using SolveLix.CodeCruiser.Export.Runner;
using SolveLix.CodeCruiser.Export.Services;
using SolveLix.CodeCruiser.Export.Templates;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.ExportModule.Remote;
using SolveLix.CodeCruiser.Service.Client.Contracts;
using SolveLix.CodeCruiser.Service.Client.ServerServices;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts;
using SolveLix.CodeCruiser.Service.Contracts;
using SolveLix.CodeCruiser.Services;
using SolveLix.CodeCruiser.Services.Build;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.CustomCode;
using SolveLix.CodeCruiser.Services.Sql;
using SolveLix.CodeCruiser.Services.Validation;
using SolveLix.CodeCruiser.Translation;
using SolveLix.CodeCruiser.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Contracts;
using SolveLix.CodeCruiser.ViewModels.Database.MSSQL;
using SolveLix.CodeCruiser.ViewModels.Database.MySQL;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;
using SolveLix.CodeCruiser.Windows.Contracts;
using SolveLix.CodeCruiser.Windows.Database.MSSQL;
using SolveLix.CodeCruiser.Windows.Database.MySQL;
using SolveLix.CodeCruiser.Windows.Database.Oracle;
using SolveLix.CodeCruiser.Windows.Database.PostgreSQL;
using SolveLix.CodeCruiser.Windows.v2;
using SolveLix.Common;
using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Dapper;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.MSSQL;
using SolveLix.Database.MySQL;
using SolveLix.Database.Oracle;
using SolveLix.Database.PostgreSQL;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts;
using SolveLix.Versions.Contracts;
using SolveLix.ViewModels;
using SolveLix.Windows;
using SolveLix.Windows.Contracts;
using Microsoft.Extensions.DependencyInjection;
using TemplateBuilder;

namespace SolveLix.CodeCruiser;

/// <summary>
/// Internal, so only this assembly can fill its collection through these methods. It is static
/// because it holds only extension methods.
/// </summary>
internal static class ReferencedRegistrationExtensions{
	/// <summary>
	/// Adds only the registrations that belong to referenced libraries, not those of this assembly
	/// itself. Calling it twice runs every registration method twice. Whether that duplicates
	/// descriptors depends on whether each method uses Add or TryAdd, which this method does not
	/// control.
	/// </summary>
	public static void AddReferencedDependencies(this IServiceCollection services){
		// The order of this list matters only where two libraries register the same service type.
		// With plain Add, the descriptor added later is the one a single-service resolve returns,
		// while an IEnumerable resolve returns both in call order. For example, if the CodeCruiser
		// data library and a later library both add one interface, the later one wins when a
		// single instance is requested.
		services.AddBusinessFrameworkClientCommonDependencies();
		services.AddBusinessFrameworkClientConnectionDependencies();
		services.AddBusinessFrameworkClientContractsDependencies();
		services.AddBusinessFrameworkContractsDependencies();
		services.AddDirectoryChangeTrackerDependencies();
		services.AddCodeCruiserAiGenerationDependencies();
		services.AddCodeCruiserCompareDependencies();
		services.AddCodeCruiserCompareContractsDependencies();
		services.AddCodeCruiserDataDependencies();
		services.AddCodeCruiserDataContractsDependencies();
		services.AddCodeCruiserDataLegacyDependencies();
		services.AddCodeCruiserDatabaseContractsDependencies();
		// The MSSQL, MySQL, Oracle and PostgreSQL back ends are registered once per layer:
		// CodeCruiser database, export database, view models, windows and the shared database
		// library. As a result, each back end spans five calls in this method.
		services.AddCodeCruiserDatabaseMSSQLDependencies();
		services.AddCodeCruiserDatabaseMySQLDependencies();
		services.AddCodeCruiserDatabaseOracleDependencies();
		services.AddCodeCruiserDatabasePostgreSQLDependencies();
		services.AddCodeCruiserExportDataDependencies();
		services.AddCodeCruiserExportDataContractsDependencies();
		services.AddCodeCruiserExportDataImagesDependencies();
		services.AddCodeCruiserExportDataLegacyDependencies();
		services.AddCodeCruiserExportDatabaseMSSQLDependencies();
		services.AddCodeCruiserExportDatabaseMySQLDependencies();
		services.AddCodeCruiserExportDatabaseOracleDependencies();
		services.AddCodeCruiserExportDatabasePostgreSQLDependencies();
		services.AddCodeCruiserExportExportModuleLocalDependencies();
		services.AddCodeCruiserExportRunnerDependencies();
		services.AddCodeCruiserExportServicesDependencies();
		services.AddCodeCruiserExportTemplatesDependencies();
		services.AddCodeCruiserExportModuleContractsDependencies();
		services.AddCodeCruiserExportModuleRemoteDependencies();
		services.AddCodeCruiserServiceClientContractsDependencies();
		services.AddCodeCruiserServiceClientServerServicesDependencies();
		services.AddCodeCruiserServiceClientServicesContractsDependencies();
		services.AddCodeCruiserServiceContractsDependencies();
		services.AddCodeCruiserServicesBuildDependencies();
		services.AddCodeCruiserServicesDependencies();
		services.AddCodeCruiserServicesContractsDependencies();
		services.AddCodeCruiserServicesCustomCodeDependencies();
		services.AddCodeCruiserServicesSqlDependencies();
		services.AddCodeCruiserServicesValidationDependencies();
		services.AddCodeCruiserTranslationDependencies();
		services.AddCodeCruiserViewModelsDependencies();
		services.AddCodeCruiserViewModelsContractsDependencies();
		services.AddCodeCruiserViewModelsDatabaseMSSQLDependencies();
		services.AddCodeCruiserViewModelsDatabaseMySQLDependencies();
		services.AddCodeCruiserViewModelsDatabaseOracleDependencies();
		services.AddCodeCruiserViewModelsDatabasePostgreSQLDependencies();
		services.AddCodeCruiserWindowsContractsDependencies();
		services.AddCodeCruiserWindowsDatabaseMSSQLDependencies();
		services.AddCodeCruiserWindowsDatabaseMySQLDependencies();
		services.AddCodeCruiserWindowsDatabaseOracleDependencies();
		services.AddCodeCruiserWindowsDatabasePostgreSQLDependencies();
		services.AddCodeCruiserWindowsv2Dependencies();
		// From here the calls target the general SolveLix libraries rather than the CodeCruiser
		// ones. Because they come after the CodeCruiser calls, their descriptors are the later
		// ones under plain Add for any service type both register.
		services.AddCommonDependencies();
		services.AddCompareDependencies();
		services.AddCompareContractsDependencies();
		services.AddDapperDependencies();
		services.AddDataContractsDependencies();
		services.AddDataDependencies();
		services.AddDatabaseContractsDependencies();
		services.AddDatabaseDependencies();
		services.AddDatabaseMSSQLDependencies();
		services.AddDatabaseMySQLDependencies();
		services.AddDatabaseOracleDependencies();
		services.AddDatabasePostgreSQLDependencies();
		services.AddDatatypeSystemContractsDependencies();
		services.AddServicesContractsDependencies();
		services.AddVersionsContractsDependencies();
		services.AddViewModelsDependencies();
		services.AddWindowsContractsDependencies();
		services.AddWindowsDependencies();
		// TemplateBuilder is the last referenced library registered, so any same-type descriptor
		// it adds with Add follows all the earlier ones.
		services.AddTemplateBuilderDependencies();
	}

	/// <summary>
	/// Fills the collection in two stages: first the referenced libraries, then this assembly's own
	/// registrations.
	/// </summary>
	public static void AddDependencies(this IServiceCollection services){
		services.AddReferencedDependencies();
		// Runs after every referenced registration. Under plain Add, this assembly's descriptors
		// therefore come last and are the ones single-service resolves return for shared types. A
		// TryAdd here for a type already added above is skipped.
		services.AddCodeCruiserDependencies();
	}
}
