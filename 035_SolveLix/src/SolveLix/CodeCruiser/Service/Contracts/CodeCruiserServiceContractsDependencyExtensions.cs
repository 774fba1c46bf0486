/*
 * Extension method on IServiceCollection for adding contract dependencies; its body is empty, so
 * calling it registers nothing.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Service.Contracts
{
    public static class CodeCruiserServiceContractsDependencyExtensions
    {
        public static void AddCodeCruiserServiceContractsDependencies(this IServiceCollection services)
        {
        }
    }
}
