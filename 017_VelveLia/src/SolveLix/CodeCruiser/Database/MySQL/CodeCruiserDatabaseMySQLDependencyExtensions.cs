/*
 * Registers the MySQL origin database manager as the IOriginDatabaseManager implementation in a
 * dependency injection service collection.
 */
using SolveLix.CodeCruiser.Database.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Database.MySQL;
                                    
public static class CodeCruiserDatabaseMySQLDependencyExtensions
{
    public static void AddCodeCruiserDatabaseMySQLDependencies(
        this IServiceCollection services)
    {
        // Singleton lifetime: one shared instance serves every resolution of the contract.
        services.AddSingleton<IOriginDatabaseManager, MySQLOriginDatabaseManager>();
    }
}
