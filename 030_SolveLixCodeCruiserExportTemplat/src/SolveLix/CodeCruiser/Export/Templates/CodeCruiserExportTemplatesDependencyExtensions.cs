using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Templates
{
    /// <summary>
    ///     Configuration of the DependencyInjection contianer for the classes in this library
    /// </summary>
    public static class CodeCruiserExportTemplatesDependencyExtensions
    {
        /// <summary>
        ///     Adds all Dependencies for this library to the <paramref name="services"/>
        /// </summary>
        /// <param name="services"></param>
        public static void AddCodeCruiserExportTemplatesDependencies(this IServiceCollection services)
        {
        }
    }
}
