/*
 * Extension method on IServiceCollection for Dapper registrations; its body adds nothing.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Dapper
{
    public static class DapperDependencyExtensions
    {
        public static void AddDapperDependencies(this IServiceCollection services)
        {
        }
    }
}
