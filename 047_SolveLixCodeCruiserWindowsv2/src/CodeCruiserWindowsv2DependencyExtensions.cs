/*
 * Registers the main window, its resource dictionaries, the start-up runner and the dialog
 * services as singletons. A single MainWindow instance is exposed both as the main window service
 * and as the dialog owner, so every dialog is owned by the window that the runner shows.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.Windows.v2.Dialogs;
using SolveLix.CodeCruiser.Windows.v2.Dialogs.Update;
using SolveLix.CodeCruiser.Windows.v2.WindowResources;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Windows;
using SolveLix.Windows.Dialogs;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Windows.v2
{
    public static class CodeCruiserWindowsv2DependencyExtensions
    {
        public static void AddCodeCruiserWindowsv2Dependencies(this IServiceCollection services)
        {
            // Windows services resources
            services.Add(new ServiceDescriptor(typeof(IWindowsServiceResources), typeof(CodeCruiserWindowsServiceResources), ServiceLifetime.Singleton));
            // Two descriptors share this service type, so resolving an enumerable of it yields
            // both in registration order. Resolving a single instance yields the last one
            // registered.
            services.Add(new ServiceDescriptor(typeof(IWindowsServiceResources), typeof(CommonWindowsResources), ServiceLifetime.Singleton));
            // The application merges the same dictionaries into its own resources at start-up.
            services.Add(new ServiceDescriptor(typeof(IMainWindowResources), typeof(CodeCruiserWindowsServiceResources), ServiceLifetime.Singleton));
            // Each descriptor here gets its own singleton, separate from the instances created for
            // the registrations above.
            services.Add(new ServiceDescriptor(typeof(IMainWindowResources), typeof(CommonWindowsResources), ServiceLifetime.Singleton));

            // One main window, which is also the owner of the dialogs.
            services.AddSingleton<MainWindow>();
            // These forwarding factories return the same MainWindow singleton rather than
            // constructing new windows.
            services.AddSingleton<IMainWindowService>(p => p.GetRequiredService<MainWindow>());
            services.AddSingleton<IDialogOwnerService>(p => p.GetRequiredService<MainWindow>());
            services.AddSingleton<IMainWindowRunner, CodeCruiserMainWindowRunner>();
            services.AddSingleton<ICodeCruiserDialogCommands, CodeCruiserDialogCommands>();
            services.AddSingleton<IOpenDialogService, CodeCruiserOpenDialogService>();
            services.AddSingleton<IMandatoryUpdateService, MandatoryUpdateService>();
            services.AddSingleton<ICheckForUpdatesDialogService, CheckForUpdatesDialogService>();
        }
    }
}
