using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Service.Client.Services.Contracts
{
    public static class CodeCruiserServiceClientServicesContractsDependencyExtensions
    {
        /// <summary>
        /// Registration hook for this assembly; it holds only contracts, so it adds nothing.
        /// </summary>
        public static void AddCodeCruiserServiceClientServicesContractsDependencies(this IServiceCollection services)
        {
        }
    }
}
