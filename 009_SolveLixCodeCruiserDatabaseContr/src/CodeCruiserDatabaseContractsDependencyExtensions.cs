/*
 * Registers one IOriginDatabaseSwitcher singleton that combines the platform switcher with every
 * registered IOriginDatabaseManager.
 */
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.Database.Contracts
{
    public static class CodeCruiserDatabaseContractsDependencyExtensions
    {
        /// <summary>
        /// One switcher over every registered origin database manager.
        /// </summary>
        public static void AddCodeCruiserDatabaseContractsDependencies(this IServiceCollection services)
        {
            // The factory runs only when the switcher is first resolved, so managers registered
            // after this call are still in the array.
            services.AddSingleton<IOriginDatabaseSwitcher>(p => new OriginDatabaseSwitcher(
                p.GetRequiredService<IDatabasePlatformSwitcher>(),
                p.GetServices<IOriginDatabaseManager>().ToArray()));
        }
    }
}
