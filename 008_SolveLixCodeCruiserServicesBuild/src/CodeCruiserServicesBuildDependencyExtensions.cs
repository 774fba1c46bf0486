using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Build
{
    /// <summary>
    /// Extension hook for adding build services to the DI container.
    /// </summary>
    public static class CodeCruiserServicesBuildDependencyExtensions
    {
        /// <summary>
        /// Registers nothing; the container is left unchanged.
        /// </summary>
        public static void AddCodeCruiserServicesBuildDependencies(this IServiceCollection services)
        {
        }
    }
}
