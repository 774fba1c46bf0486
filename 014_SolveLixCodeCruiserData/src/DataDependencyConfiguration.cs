/*
 * Registers the data contract services in a dependency injection container through a single
 * extension method call.
 */
using SolveLix.CodeCruiser.Data.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Data
{
    public static class DataDependencyConfiguration
    {
        public static void ConfigureExpressions(IServiceCollection services)
        {
            services.AddCodeCruiserDataContractsDependencies();
        }
    }
}
