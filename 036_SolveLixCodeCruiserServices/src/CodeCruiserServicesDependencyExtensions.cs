/*
 * Registers this assembly's services in a dependency-injection container, each as a singleton, so
 * every resolve from the same provider shares one instance. The updater options are built once
 * from configuration, and the update-check and installer services receive that same options object
 * through their constructors.
 */
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using SolveLix.CodeCruiser.Services.Contracts.Common;
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.Services.Update;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.Services
{
    public static class CodeCruiserServicesDependencyExtensions
    {
        public static void AddCodeCruiserServicesDependencies(this IServiceCollection services)
        {
            // DomainSynchronizationService is registered under its concrete type, so consumers
            // must request the class itself rather than an interface.
            services.Add(new ServiceDescriptor(typeof(DomainSynchronizationService), typeof(DomainSynchronizationService), ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(ISolutionManager), typeof(SolutionManager), ServiceLifetime.Singleton));
            services.AddSingleton<ISolutionCleanupService, SolutionCleanupService>();
            services.AddSingleton<ISettingsService, SettingsService>();
            services.AddSingleton<IRunProcessService, RunProcessService>();
            // The "AppUpdater" section of the host's configuration; without it the defaults apply.
            services.AddSingleton(sp => sp.GetService<IConfiguration>()?.GetSection("AppUpdater").Get<AppUpdaterOptions>() ?? new AppUpdaterOptions());
            services.AddSingleton<IVersionService, VersionService>();
            services.AddSingleton<ICheckForUpdatesService, CheckForUpdatesService>();
            services.AddSingleton<IAppUpdateInstallerService, AppUpdateInstallerService>();
        }
    }
}
