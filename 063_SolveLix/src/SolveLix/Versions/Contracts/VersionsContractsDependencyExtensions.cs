/*
 * Registration hook for the contracts' services; it adds nothing to the collection.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Versions.Contracts;

public static class VersionsContractsDependencyExtensions
{
    public static void AddVersionsContractsDependencies(this IServiceCollection services)
    {
    }
}
