/*
 * Declares an extension method on IServiceCollection whose body registers no services.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Compare;

public static class CompareDependencyExtensions
{
    public static void AddCompareDependencies(this IServiceCollection services)
    {
    }
}
