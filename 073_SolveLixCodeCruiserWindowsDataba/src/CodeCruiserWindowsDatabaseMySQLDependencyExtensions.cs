using Microsoft.Extensions.DependencyInjection;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.Database.MySQL;

public static class CodeCruiserWindowsDatabaseMySQLDependencyExtensions
{
    /// <summary>
    /// Adds the MySQL views to the resources every dialog merges.
    /// </summary>
    public static void AddCodeCruiserWindowsDatabaseMySQLDependencies(this IServiceCollection services)
    {
        services.Add(new ServiceDescriptor(typeof(IWindowsServiceResources), typeof(MySQLWindowsResources), ServiceLifetime.Singleton));
    }
}
