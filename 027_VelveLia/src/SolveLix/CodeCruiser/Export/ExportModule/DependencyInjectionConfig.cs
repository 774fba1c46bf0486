/*
 * Registers the export module's services on an IServiceCollection. Configure is the single entry
 * point and calls the steps in a fixed order: the database mapping switcher and managers, the
 * legacy registrations, the template provisioner, the shared export registrations and then the
 * expression registrations.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Database.MSSQL;
using SolveLix.CodeCruiser.Export.Database.MySQL;
using SolveLix.CodeCruiser.Export.Database.Oracle;
using SolveLix.CodeCruiser.Export.Database.PostgreSQL;
using SolveLix.CodeCruiser.Export.Data.Legacy;
using SolveLix.CodeCruiser.Export.ExportModule.Local;
using SolveLix.CodeCruiser.Export.ExportModule.Local.Services;
using SolveLix.CodeCruiser.Export.Services;
using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.Export.ExportModule
{
    internal class DependencyInjectionConfig
    {
        public static void Configure(IServiceCollection services, bool isConsoleRun, LocalExportModuleOptions options)
        {
            // All four mapping managers register under IDatabaseMappingManager, each once (the host
            // may have added them already), so resolving one returns the last while resolving an
            // enumerable returns all four.
            ConfigureDatabase(services);
            ConfigureLegacy(services);
            // The provisioner is a singleton. It has no fields, so one instance serves every
            // export scope.
            services.AddSingleton<ILocalExportTemplateProvisioner, LocalExportTemplateProvisioner>();
            // Passes the same options instance that the module holds.
            ExportDependencyConfiguration.Configure(services, options);
            DataDependencyConfiguration.ConfigureExpressions(services);
        }

        private static void ConfigureDatabase(IServiceCollection services)
        {
            // Database //
            services.AddSingleton<IDatabaseMappingSwitcher, Data.Contracts.Database.DatabaseMappingSwitcher>();
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IDatabaseMappingManager, MSSQLMappingManager>());
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IDatabaseMappingManager, MySQLMappingManager>());
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IDatabaseMappingManager, OracleMappingManager>());
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IDatabaseMappingManager, PostgreSQLMappingManager>());
        }

        /// <summary>
        /// Only forwards to the legacy data registrations and adds no services of its own.
        /// </summary>
        private static void ConfigureLegacy(IServiceCollection services)
        {
            LegacyDependencyConfiguration.Configure(services);
        }
    }
}
