/*
 * Extension method that adds the Remote export module's dialog services to an IServiceCollection.
 * The file and message dialogs and the dialog exception resolver are added as scoped services, and
 * the sign-in service as a singleton. Unlike DependencyInjectionConfig.Configure, this method
 * always registers the windowed MessageDialogService with no console-run switch, and it adds no
 * server or export services.
 */
using BusinessFramework.Client.Contracts.Files;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.ExportModule.Remote.Service;
using SolveLix.CodeCruiser.ExportModule.Remote.Services;
using SolveLix.Services.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ExportModule.Remote;

public static class CodeCruiserExportModuleRemoteDependencyExtensions
{
    public static void AddCodeCruiserExportModuleRemoteDependencies(this IServiceCollection services)
    {
        services.Add(new ServiceDescriptor(typeof(IFileDialogService), typeof(FileDialogService), ServiceLifetime.Scoped));
            
        services.Add(new ServiceDescriptor(typeof(IMessageDialogService), typeof(MessageDialogService), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IMessageDialogServiceExceptionResolver), typeof(MessageDialogServiceExceptionResolver), ServiceLifetime.Scoped));
        // The main container resolves the sign-in service (App startup, 040 factories); its session
        // and tariff query services come with the Remote module's registrations.
        services.AddSingleton<ISignInService, SignInService>();
    }
}
