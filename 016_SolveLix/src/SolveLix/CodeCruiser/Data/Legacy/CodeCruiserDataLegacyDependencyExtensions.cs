using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Data.Legacy
{
    /// <summary>
    /// Registration entry point for this library's services.
    /// </summary>
    public static class CodeCruiserDataLegacyDependencyExtensions
    {
        /// <summary>
        /// Adds no services to the collection.
        /// </summary>
        public static void AddCodeCruiserDataLegacyDependencies(this IServiceCollection services)
        {
        }
    }
}
