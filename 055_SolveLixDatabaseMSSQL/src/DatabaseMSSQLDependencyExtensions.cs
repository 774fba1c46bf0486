/*
 * Registers the MSSQL implementations of the database compare, platform and script contracts in a
 * dependency-injection service collection. Code that resolves those interfaces then gets the MSSQL
 * versions.
 */
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.MSSQL.Compare;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Database.MSSQL
{
    public static class DatabaseMSSQLDependencyExtensions
    {
        /// <summary>
        /// Adds the requisite database MSSQL contracts to the fulfilling services.
        /// </summary>
        /// <param name="services"></param>
        public static void AddDatabaseMSSQLDependencies(this IServiceCollection services)
        {
            // Each registration is a singleton. Add appends rather than replaces, so the default
            // provider resolves a single service to the last registration added for that
            // interface.
            services.Add(new ServiceDescriptor(typeof(IDatabaseCompareManager), typeof(MSSQLCompareManager), ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(IDatabasePlatformManager), typeof(MSSQLPlatformManager), ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(IDatabaseScriptManager), typeof(MSSQLScriptManager), ServiceLifetime.Singleton));
        }
    }
}
