using Microsoft.Extensions.DependencyInjection;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.Database.PostgreSQL;

public static class CodeCruiserWindowsDatabasePostgreSQLDependencyExtensions
{
    /// <summary>
    /// Adds the PostgreSQL views to the resources every dialog merges.
    /// </summary>
    public static void AddCodeCruiserWindowsDatabasePostgreSQLDependencies(this IServiceCollection services)
    {
        services.Add(new ServiceDescriptor(typeof(IWindowsServiceResources), typeof(PostgreSQLWindowsResources), ServiceLifetime.Singleton));
    }
}
