/*
 * Registers DomainImportService as one shared instance, so its LastDesktopArtifactBuildTaskId is
 * the same for every resolve.
 */
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Services.Import;

namespace SolveLix.CodeCruiser.AiGeneration
{
    public static class CodeCruiserAiGenerationDependencyExtensions
    {
        public static void AddCodeCruiserAiGenerationDependencies(this IServiceCollection services)
        {
            services.AddSingleton<IDomainImportService, DomainImportService>();
        }
    }
}
