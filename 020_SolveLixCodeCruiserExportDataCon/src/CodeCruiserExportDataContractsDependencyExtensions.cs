/*
 * Registers the export data contract services with the Microsoft.Extensions.DependencyInjection
 * container, so one singleton mapping switcher serves two service types.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.Database.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Data.Contracts
{
    /// <summary>
    /// Registers Export.Data.Contracts implementations.
    /// </summary>
    public static class CodeCruiserExportDataContractsDependencyExtensions
    {
        /// <summary>
        /// Registers the export data contract implementations.
        /// </summary>
        public static void AddCodeCruiserExportDataContractsDependencies(this IServiceCollection services)
        {
            services.Add(new ServiceDescriptor(typeof(IDatabaseMappingSwitcher),
                typeof(DatabaseMappingSwitcher), ServiceLifetime.Singleton));
            // Forwards the generic switcher to the IDatabaseMappingSwitcher registration, so both
            // service types resolve to the same singleton instance; Add does not check for earlier
            // descriptors, so calling this twice registers duplicates.
            services.Add(new ServiceDescriptor(typeof(IDatabaseSwitcher<IDatabaseMappingManager>),
                p => p.GetRequiredService<IDatabaseMappingSwitcher>(), ServiceLifetime.Singleton));
        }
    }
}
