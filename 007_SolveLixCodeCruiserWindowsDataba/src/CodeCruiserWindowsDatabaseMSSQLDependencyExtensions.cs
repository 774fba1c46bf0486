using Microsoft.Extensions.DependencyInjection;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.Database.MSSQL;

public static class CodeCruiserWindowsDatabaseMSSQLDependencyExtensions
{
    /// <summary>
    /// Adds the Microsoft SQL Server views to the resources every dialog merges.
    /// </summary>
    public static void AddCodeCruiserWindowsDatabaseMSSQLDependencies(this IServiceCollection services)
    {
        services.Add(new ServiceDescriptor(typeof(IWindowsServiceResources), typeof(MSSQLWindowsResources), ServiceLifetime.Singleton));
    }
}
