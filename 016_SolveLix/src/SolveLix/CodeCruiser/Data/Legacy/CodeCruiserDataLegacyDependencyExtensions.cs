using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Legacy.Controls;

namespace SolveLix.CodeCruiser.Data.Legacy
{
    /// <summary>
    /// Registration entry point for this library's services.
    /// </summary>
    public static class CodeCruiserDataLegacyDependencyExtensions
    {
        /// <summary>
        /// Adds the shared control set holder that the wizard views resolve.
        /// </summary>
        public static void AddCodeCruiserDataLegacyDependencies(this IServiceCollection services)
        {
            services.AddSingleton<IControlSetHolder>(ResourceControlSetHolder.Instance);
        }
    }
}
