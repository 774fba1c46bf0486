using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services
{
    public static class CodeCruiserServicesDependencyExtensions
    {
        public static void AddCodeCruiserServicesDependencies(this IServiceCollection services)
        {
            services.Add(new ServiceDescriptor(typeof(DomainSynchronizationService), typeof(DomainSynchronizationService), ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(ISolutionManager), typeof(SolutionManager), ServiceLifetime.Singleton));
        }
    }
}
