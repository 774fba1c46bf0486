using Microsoft.Extensions.DependencyInjection;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.Database.Oracle;

public static class CodeCruiserWindowsDatabaseOracleDependencyExtensions
{
    /// <summary>
    /// Adds the Oracle views to the resources every dialog merges.
    /// </summary>
    public static void AddCodeCruiserWindowsDatabaseOracleDependencies(this IServiceCollection services)
    {
        services.Add(new ServiceDescriptor(typeof(IWindowsServiceResources), typeof(OracleWindowsResources), ServiceLifetime.Singleton));
    }
}
