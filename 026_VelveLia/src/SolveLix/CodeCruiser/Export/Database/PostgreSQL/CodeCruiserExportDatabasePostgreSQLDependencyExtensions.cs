using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL
{
    /// <summary>
    /// Extensions methods to setup export database PostgreSQL library dependency
    /// </summary>
    public static class CodeCruiserExportDatabasePostgreSQLDependencyExtensions
    {
        /// <summary>
        /// Adds the export database PostgreSQL library depednecies
        /// </summary>
        /// <param name="services">The services.</param>
        public static void AddCodeCruiserExportDatabasePostgreSQLDependencies(this IServiceCollection services)
        {
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IDatabaseMappingManager, PostgreSQLMappingManager>());
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IPlatformController, PostgreSQLTemplatesPlatformController>());
        }
    }
}
