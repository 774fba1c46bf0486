using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Validation
{
    /// <summary>
    /// Extension entry point for the service collection; registers the validation service and its
    /// validators.
    /// </summary>
    public static class CodeCruiserServicesValidationDependencyExtensions
    {
        public static void AddCodeCruiserServicesValidationDependencies(this IServiceCollection services)
        {
            ValidationDependencyConfiguration.Configure(services);
        }
    }
}
