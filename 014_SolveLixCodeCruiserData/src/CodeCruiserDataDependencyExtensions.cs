using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Database;
using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.Data
{
    /// <summary>
    /// Registration entry point for this library's services.
    /// </summary>
    public static class CodeCruiserDataDependencyExtensions
    {
        /// <summary>
        /// Registers what DataDependencyConfiguration registers, and the per-platform converters
        /// from model entities to database items.
        /// </summary>
        public static void AddCodeCruiserDataDependencies(this IServiceCollection services)
        {
            DataDependencyConfiguration.ConfigureExpressions(services);
            services.AddSingleton<IDatabaseSwitcher<ITreeModelToDatabaseItemConverter>, TreeModelToDatabaseItemConverterSwitcher>();
        }
    }
}
