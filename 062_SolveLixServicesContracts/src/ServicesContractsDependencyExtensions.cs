using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Services.Contracts
{
    public static class ServicesContractsDependencyExtensions
    {
        /// <summary>
        /// Registers nothing: the program resolves no type whose implementation lives here (no
        /// caller resolves IDataStorage); the contracts are implemented by the parts above.
        /// </summary>
        public static void AddServicesContractsDependencies(this IServiceCollection services)
        {
        }
    }
}
