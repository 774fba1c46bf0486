using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Database.Oracle
{
    /// <summary>
    /// Contains extension method to configure services to export
    /// scripts for Oracle platform
    /// </summary>
    public static class CodeCruiserExportDatabaseOracleDependencyExtensions
    {
        /// <summary>
        /// Registers services for Oracle platform
        /// </summary>
        public static void AddCodeCruiserExportDatabaseOracleDependencies(this IServiceCollection services)
        {
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IDatabaseMappingManager, OracleMappingManager>());
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IPlatformController, OracleTemplatesPlatformController>());
        }
    }
}
