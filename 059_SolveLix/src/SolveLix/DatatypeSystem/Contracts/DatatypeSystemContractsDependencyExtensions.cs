/*
 * Registers nothing: the method body is empty, so calling it leaves the service collection
 * unchanged.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.DatatypeSystem.Contracts
{
    public static class DatatypeSystemContractsDependencyExtensions
    {
        public static void AddDatatypeSystemContractsDependencies(this IServiceCollection services)
        {
        }
    }
}
