/*
 * Builds the Remote export module's service graph from its options: the export service and
 * performer factory, dialog, temp and file-link services, the template pack options, the server
 * client services, the sign-in service and finally the shared export dependencies.
 * RemoteExportModule.Configure calls it with the module's Options only after checking that Url is
 * set. The isConsoleRun flag picks the dummy message dialog for console runs and the window-based
 * one otherwise, and it is also passed on to the server client configuration.
 */
using System.Net;
using BusinessFramework.Client.Common.Files;
using BusinessFramework.Client.Common.Services.Shell;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Files;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Client.Contracts.Services.Dummy;
using SolveLix.CodeCruiser.ExportModule.Remote.Service;
using SolveLix.CodeCruiser.ExportModule.Remote.Services;
using SolveLix.CodeCruiser.Export.Data.Services;
using SolveLix.CodeCruiser.Export.Services;
using SolveLix.CodeCruiser.Service.Client.ServerServices;
using SolveLix.Services.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ExportModule.Remote;

static class DependencyInjectionConfig
{
    public static void Configure(IServiceCollection services, bool isConsoleRun, RemoteExportModuleOptions options)
    {
        if (options.AllowAllCertificates)
        {
            ServicePointManager.ServerCertificateValidationCallback +=
                (_, _, _, _) => true;
        }

        services.AddScoped<IRemoteExportService, RemoteExportService>();
        services.AddSingleton<IRemoteExportPerformerFactory, RemoteExportPerformerFactory>();

        if (isConsoleRun)
        {
            services.AddSingleton<IMessageDialogService, DummyMessageDialogService>();
        }
        else
        {
            services.AddSingleton<IMessageDialogService, MessageDialogService>();
        }
        services.AddSingleton<IMessageDialogServiceExceptionResolver, MessageDialogServiceExceptionResolver>();

        services.AddSingleton<ITempService, TempService>();
            
        services.AddSingleton<IFileDialogService, FileDialogService>();
        services.AddScoped<IFileLinkService, FileLinkService>();

        // The options object's own TemplatePack instance is registered, so every consumer shares
        // that one object.
        services.AddSingleton(options.TemplatePack);

        // The server client gets lambdas rather than values, so each read of the URL, client id,
        // secret or timeout goes back to the options object at that moment.
        SolveLix.CodeCruiser.Service.Client.ServerServices.DependencyInjectionConfig.Configure(
            services,
            _ => options.Url,
            _ => options.ClientId,
            _=> options.ClientSecret,
            _=> options.RequestTimeout,
            isConsoleRun
        );

        services.AddSingleton<ISignInService, SignInService>();

        // This runs last, after the module's own registrations; with Microsoft DI, any interface
        // it registers again resolves to that later registration.
        ExportDependencyConfiguration.Configure(services, options);
    }
}
