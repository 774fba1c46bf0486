using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.AiGeneration
{
    public static class CodeCruiserAiGenerationDependencyExtensions
    {
        /// <summary>
        /// The program names this module only by this call; nothing of it is resolved, so it
        /// registers nothing.
        /// </summary>
        public static void AddCodeCruiserAiGenerationDependencies(this IServiceCollection services)
        {
        }
    }
}
