/*
 * Registers one singleton Windows database switcher and exposes it under two interfaces, so the
 * concrete type and both interfaces all resolve to the same instance.
 */
using System;
using SolveLix.CodeCruiser.Windows.Contracts.Database;
using SolveLix.Database.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Windows.Contracts;

public static class CodeCruiserWindowsContractsDependencyExtensions
{
    public static void AddCodeCruiserWindowsContractsDependencies(this IServiceCollection services)
    {
        services.Add(new(typeof(DatabaseWindowsSwitcher), typeof(DatabaseWindowsSwitcher),
                ServiceLifetime.Singleton));

        // Forwarding to the concrete registration keeps one shared instance instead of a separate
        // singleton per interface.
        Func<IServiceProvider, object> f = p => p.GetRequiredService(typeof(DatabaseWindowsSwitcher));
        services.Add(new(typeof(IDatabaseSwitcher<IDatabaseWindowsManager>), f, ServiceLifetime.Singleton));
        services.Add(new(typeof(IDatabaseWindowsSwitcher), f, ServiceLifetime.Singleton));
    }
}
