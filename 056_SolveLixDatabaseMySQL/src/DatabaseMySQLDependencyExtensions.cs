/*
 * Registers the MySQL compare, platform and script managers in a dependency-injection container,
 * each as a singleton, so one instance of each serves the whole application.
 */
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.MySQL.Compare;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Database.MySQL;

public static class DatabaseMySQLDependencyExtensions
{
    public static void AddDatabaseMySQLDependencies(this IServiceCollection services)
    {
        // services.Add appends without removing earlier registrations; when an interface has
        // several, resolving a single service returns the last one added.
        services.Add(new ServiceDescriptor(typeof(IDatabaseCompareManager), typeof(MySQLCompareManager), ServiceLifetime.Singleton));
        services.Add(new ServiceDescriptor(typeof(IDatabasePlatformManager), typeof(MySQLPlatformManager), ServiceLifetime.Singleton));
        services.Add(new ServiceDescriptor(typeof(IDatabaseScriptManager), typeof(MySQLScriptManager), ServiceLifetime.Singleton));
    }
}
