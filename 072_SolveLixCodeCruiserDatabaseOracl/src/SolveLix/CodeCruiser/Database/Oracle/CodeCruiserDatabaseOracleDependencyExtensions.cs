using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Database.Contracts;

namespace SolveLix.CodeCruiser.Database.Oracle;

public static class CodeCruiserDatabaseOracleDependencyExtensions
{
    public static void AddCodeCruiserDatabaseOracleDependencies(this IServiceCollection services)
    {
        // The manager keeps no state, so one shared instance serves every resolve.
        services.AddSingleton<IOriginDatabaseManager, OracleOriginDatabaseManager>();
    }
}
