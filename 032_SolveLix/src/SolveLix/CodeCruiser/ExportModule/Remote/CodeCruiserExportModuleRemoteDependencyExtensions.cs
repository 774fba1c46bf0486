using BusinessFramework.Client.Contracts.Files;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.ExportModule.Remote.Service;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ExportModule.Remote;

public static class CodeCruiserExportModuleRemoteDependencyExtensions
{
    public static void AddCodeCruiserExportModuleRemoteDependencies(this IServiceCollection services)
    {
        services.Add(new ServiceDescriptor(typeof(IFileDialogService), typeof(FileDialogService), ServiceLifetime.Scoped));
            
        services.Add(new ServiceDescriptor(typeof(IMessageDialogService), typeof(MessageDialogService), ServiceLifetime.Scoped));
        services.Add(new ServiceDescriptor(typeof(IMessageDialogServiceExceptionResolver), typeof(MessageDialogServiceExceptionResolver), ServiceLifetime.Scoped));
    }
}
