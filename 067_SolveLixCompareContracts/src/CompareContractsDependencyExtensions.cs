using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Compare.Contracts;

public static class CompareContractsDependencyExtensions
{
    /// <summary>
    /// Registers nothing: the part holds contracts only, implemented in SolveLix.Compare.
    /// </summary>
    public static void AddCompareContractsDependencies(this IServiceCollection services)
    {
    }
}
