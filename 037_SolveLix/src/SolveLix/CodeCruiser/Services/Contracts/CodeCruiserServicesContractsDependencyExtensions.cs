/*
 * Registers the export-manager factory as a scoped service and the environment, configuration,
 * message and option services as singletons on one service collection, so the whole contracts
 * layer is wired by a single call.
 */
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.Contracts.Messages;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.Services.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Contracts
{
    public static class CodeCruiserServicesContractsDependencyExtensions
    {
        public static void AddCodeCruiserServicesContractsDependencies(this IServiceCollection services)
        {
            // Scoped lifetime gives each DI scope its own factory instance, built with that
            // scope's service provider.
            services.Add(new ServiceDescriptor(
                typeof(IRealExportManagerFactory),
                typeof(RealExportManagerFactory),
                ServiceLifetime.Scoped));
            services.AddSingleton<IEnvironmentService, EnvironmentService>();
            services.AddSingleton<IConfigurationService, ConfigurationService>();
            // Every message level is routed to System.Diagnostics trace output through
            // TraceMessageService.
            services.AddSingleton<IMessageService, TraceMessageService>();
            // Defaults; the application binds its appsettings over them by registering its own
            // instances after this call.
            services.AddSingleton<AppOptions>();
            // Both option objects are default-constructed, so they carry only their built-in
            // defaults.
            services.AddSingleton<AiServiceOptions>();
        }
    }
}
