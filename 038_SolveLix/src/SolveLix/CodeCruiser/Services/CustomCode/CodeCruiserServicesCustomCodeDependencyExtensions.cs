/*
 * Adds the custom code service to an IServiceCollection under its ICustomCodeService contract.
 */
using SolveLix.CodeCruiser.Export.Services;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.CustomCode;

public static class CodeCruiserServicesCustomCodeDependencyExtensions
{
    public static void AddCodeCruiserServicesCustomCodeDependencies(this IServiceCollection services)
    {
        // Registered as a singleton: one instance is shared by all consumers, and the loggers it
        // creates per call keep run state apart.
        services.Add(new ServiceDescriptor(typeof(ICustomCodeService), typeof(CustomCodeService), ServiceLifetime.Singleton));
    }
}
