/*
 * Extension hook that registers this assembly's services in an IServiceCollection; its body
 * currently registers nothing.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Database.Contracts
{
    public static class DatabaseContractsDependencyExtensions
    {
        public static void AddDatabaseContractsDependencies(this IServiceCollection services)
        {
        }
    }
}
