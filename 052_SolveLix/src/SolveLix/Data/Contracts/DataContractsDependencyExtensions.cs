/*
 * Provides an IServiceCollection extension entry point whose body registers nothing.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Data.Contracts
{
    public static class DataContractsDependencyExtensions
    {
        public static void AddDataContractsDependencies(this IServiceCollection services)
        {
        }
    }
}
