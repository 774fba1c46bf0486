/*
 * Registers the view-model contract services with Microsoft dependency injection, all as
 * singletons. The concrete DatabaseViewModelSwitcher is registered once, and both switcher
 * interfaces resolve through a factory to that same instance, so every consumer within one
 * provider shares it.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.Database.Contracts;



namespace SolveLix.CodeCruiser.ViewModels.Contracts
{
    public static class CodeCruiserViewModelsContractsDependencyExtensions
    {
        public static void AddCodeCruiserViewModelsContractsDependencies(this IServiceCollection services)
        {
            services.Add(new ServiceDescriptor(typeof(DatabaseViewModelSwitcher), typeof(DatabaseViewModelSwitcher), ServiceLifetime.Singleton));
            // Forwarding to the concrete registration keeps one shared instance; giving each
            // interface its own implementation type would create a separate singleton per
            // interface.
            Func<IServiceProvider, object> getDatabaseViewModelManager = p => p.GetRequiredService(typeof(DatabaseViewModelSwitcher));
            services.Add(new ServiceDescriptor(typeof(IDatabaseSwitcher<IDatabaseViewModelManager>), getDatabaseViewModelManager, ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(IDatabaseViewModelSwitcher), getDatabaseViewModelManager, ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(IViewModelFactory), typeof(ViewModelFactory), ServiceLifetime.Singleton));
        }
    }
}
