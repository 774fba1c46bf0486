using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Build;
using SolveLix.CodeCruiser.Services.Contracts.Export;

namespace SolveLix.CodeCruiser.Services.Build
{
    /// <summary>
    /// Extension hook for adding build services to the DI container.
    /// </summary>
    public static class CodeCruiserServicesBuildDependencyExtensions
    {
        /// <summary>
        /// Registers the compile, NuGet restore and metadata deployment services, one shared
        /// instance each, since none holds per-run state.
        /// </summary>
        public static void AddCodeCruiserServicesBuildDependencies(this IServiceCollection services)
        {
            services.AddSingleton<IMsBuildService, MsBuildService>();
            services.AddSingleton<INugetService, NugetService>();
            services.AddSingleton<IDeployMetadataService, DeployMetadataService>();
        }
    }
}
