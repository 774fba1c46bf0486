using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Service.Client.Contracts
{
    public static class CodeCruiserServiceClientContractsDependencyExtensions
    {
        /// <summary>
        /// Registration hook for this assembly; it holds only business objects, so it adds nothing.
        /// </summary>
        public static void AddCodeCruiserServiceClientContractsDependencies(this IServiceCollection services)
        {
        }
    }
}
