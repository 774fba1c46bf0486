/*
 * Registers the MySQL database mapping manager and the MySQL template platform controller as
 * singletons. Export code that resolves every IDatabaseMappingManager or IPlatformController then
 * receives these MySQL implementations next to any others.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Database.MySQL
{
    /// <summary>
    /// Extension methods for dependency injection
    /// </summary>
    public static class CodeCruiserExportDatabaseMySQLDependencyExtensions
    {
        /// <summary>
        /// Add service dependencies
        /// </summary>
        /// <param name="services">Services collection.</param>
        public static void AddCodeCruiserExportDatabaseMySQLDependencies(this IServiceCollection services)
        {
            // TryAddEnumerable skips only an exact duplicate of this implementation type, so
            // repeated calls add nothing while other platforms stay registered.
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IDatabaseMappingManager, MySQLMappingManager>());
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IPlatformController, MySQLTemplatesPlatformController>());
        }
    }
}
