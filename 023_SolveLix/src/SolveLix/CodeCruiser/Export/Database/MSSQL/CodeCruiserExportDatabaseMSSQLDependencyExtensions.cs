using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL
{
    /// <summary>
    /// Extensions for setting up CodeCruiser.Export.Database.MSSQL dependencies in an <see cref="IServiceCollection" />.
    /// </summary>
    public static class CodeCruiserExportDatabaseMSSQLDependencyExtensions
    {
        /// <summary>
        /// Adds CodeCruiser.Export.Database.MSSQL dependencies to an <see cref="IServiceCollection" />.
        /// </summary>
        /// <param name="services">The <see cref="IServiceCollection" /> to add services to.</param>
        public static void AddCodeCruiserExportDatabaseMSSQLDependencies(this IServiceCollection services)
        {
            // TryAddEnumerable: the mapping switcher keys its managers by platform and would throw on a
            // second registration of the same one.
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IDatabaseMappingManager, MSSQLMappingManager>());
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IPlatformController, MSSQLTemplatesPlatformController>());
        }
    }
}
