using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Database.Contracts;

namespace SolveLix.CodeCruiser.Database.MSSQL;

public static class CodeCruiserDatabaseMSSQLDependencyExtensions
{
    public static void AddCodeCruiserDatabaseMSSQLDependencies(this IServiceCollection services)
    {
        // The manager keeps no state, so one shared instance serves every resolve.
        services.AddSingleton<IOriginDatabaseManager, MSSQLOriginDatabaseManager>();
    }
}
