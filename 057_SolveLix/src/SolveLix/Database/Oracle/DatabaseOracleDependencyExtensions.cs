/*
 * Registers the Oracle compare, platform and script managers as singletons against the shared
 * database interfaces, so one instance of each serves the whole container.
 */
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Oracle.Compare;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Database.Oracle
{
    public static class DatabaseOracleDependencyExtensions
    {
        public static void AddDatabaseOracleDependencies(this IServiceCollection services)
        {
            // Add appends rather than replaces, so for a single-service lookup the container
            // returns whichever registration of the interface came last.
            services.Add(new ServiceDescriptor(typeof(IDatabaseCompareManager), typeof(OracleCompareManager), ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(IDatabasePlatformManager), typeof(OraclePlatformManager), ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(IDatabaseScriptManager), typeof(OracleScriptManager), ServiceLifetime.Singleton));
        }
    }
}
