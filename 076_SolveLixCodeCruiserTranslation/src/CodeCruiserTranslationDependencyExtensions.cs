using Microsoft.Extensions.DependencyInjection;
using SolveLix.Services.Contracts.Translation;

namespace SolveLix.CodeCruiser.Translation
{
    public static class CodeCruiserTranslationDependencyExtensions
    {
        /// <summary>
        /// One factory per container, so corrections saved by one import are known to the next.
        /// </summary>
        public static void AddCodeCruiserTranslationDependencies(this IServiceCollection services)
        {
            services.AddSingleton<ITranslatorFactory, TranslatorFactory>();
        }
    }
}
