using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Export.Data.Contracts.Images;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Data.Images
{
    /// <summary>
    /// Class defines extension methods for registration of CodeCruiserExportData resolve dependencies.
    /// </summary>
    public static class CodeCruiserExportDataImagesDependencyExtensions
    {
        /// <summary>
        /// Add CodeCruiserExportData resolve dependencies
        /// </summary>
        /// <param name="services"></param>
        public static void AddCodeCruiserExportDataImagesDependencies(this IServiceCollection services)
        {
            services.Add(new ServiceDescriptor(typeof(IDefaultImageCreator), typeof(DefaultImageCreator), ServiceLifetime.Singleton));
        }
    }
}
