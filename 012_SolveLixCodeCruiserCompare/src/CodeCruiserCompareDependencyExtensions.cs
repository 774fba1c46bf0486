/*
 * Registers the compare services with the container: the import manager factory and the mapped
 * extractor factory as scoped, and the solution import service as a singleton, each under its
 * contract interface.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Compare
{
    public static class CodeCruiserCompareDependencyExtensions
    {
        public static void AddCodeCruiserCompareDependencies(this IServiceCollection services)
        {
            services.Add(new ServiceDescriptor(typeof(IImportManagerFactory), typeof(ImportManagerFactory), ServiceLifetime.Scoped));
            services.Add(new ServiceDescriptor(typeof(IMappedExtractorFactory), typeof(MappedExtractorFactory), ServiceLifetime.Scoped));
            services.Add(new ServiceDescriptor(typeof(ISolutionImportService), typeof(SolutionImportService), ServiceLifetime.Singleton));
        }
    }
}
