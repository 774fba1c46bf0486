using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Validation
{
    /// <summary>
    /// Extension entry point for the service collection; as written it registers nothing.
    /// </summary>
    public static class CodeCruiserServicesValidationDependencyExtensions
    {
        public static void AddCodeCruiserServicesValidationDependencies(this IServiceCollection services)
        {
        }
    }
}
