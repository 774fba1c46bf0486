/*
 * Registers three switchers (compare, platform and script) as singletons. Each one is registered
 * under its concrete type and under two interfaces. The interface registrations use a factory that
 * resolves the concrete registration, so all three lookups for one switcher return the same
 * instance. The script switcher takes the platform switcher in its constructor, so resolving it
 * also builds the platform switcher. Call this once at startup, before the provider is built;
 * resolving a switcher later pulls in the managers registered for its item type.
 */
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Compare;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Database;

public static class DatabaseDependencyExtensions
{
    public static void AddDatabaseDependencies(this IServiceCollection services)
    {
        services.Add(new ServiceDescriptor(typeof(DatabaseCompareSwitcher), typeof(DatabaseCompareSwitcher), ServiceLifetime.Singleton));
        // Forwarding to the concrete registration keeps one shared singleton. A type-to-type
        // registration per interface would create a separate instance for each interface.
        Func<IServiceProvider, object> dbManagerSwitchFunc = (p) => p.GetRequiredService(typeof(DatabaseCompareSwitcher));
        services.Add(new ServiceDescriptor(typeof(IDatabaseSwitcher<IDatabaseCompareManager>), dbManagerSwitchFunc, ServiceLifetime.Singleton));
        services.Add(new ServiceDescriptor(typeof(IDatabaseCompareSwitcher), dbManagerSwitchFunc, ServiceLifetime.Singleton));

        // No default platform is registered: the platform switcher defaults to the first registered
        // platform manager, and both platform switcher interfaces return the one instance.
        services.Add(new ServiceDescriptor(typeof(DatabasePlatformSwitcher), p =>
        {
            // Every registered platform manager is collected here. If none is registered, First
            // throws when the switcher is first resolved.
            var managers = p.GetServices<IDatabasePlatformManager>().ToArray();
            return new DatabasePlatformSwitcher(managers.First().Platform, managers);
        }, ServiceLifetime.Singleton));
        Func<IServiceProvider, object> dbPlatformSwitchFunc = (p) => p.GetRequiredService(typeof(DatabasePlatformSwitcher));
        services.Add(new ServiceDescriptor(typeof(IDatabaseSwitcher<IDatabasePlatformManager>), dbPlatformSwitchFunc, ServiceLifetime.Singleton));
        services.Add(new ServiceDescriptor(typeof(IDatabasePlatformSwitcher), dbPlatformSwitchFunc, ServiceLifetime.Singleton));
        // The constructor asks for IDatabasePlatformSwitcher, which resolves through the
        // forwarding factory above to the shared platform switcher.
        services.Add(new ServiceDescriptor(typeof(DatabaseScriptSwitcher), typeof(DatabaseScriptSwitcher), ServiceLifetime.Singleton));
        Func<IServiceProvider, object> dbScriptSwitchFunc = (p) => p.GetRequiredService(typeof(DatabaseScriptSwitcher));
        services.Add(new ServiceDescriptor(typeof(IDatabaseSwitcher<IDatabaseScriptManager>), dbScriptSwitchFunc, ServiceLifetime.Singleton));
        services.Add(new ServiceDescriptor(typeof(IDatabaseScriptSwitcher), dbScriptSwitchFunc, ServiceLifetime.Singleton));
    }
}
