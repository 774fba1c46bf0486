using Microsoft.Extensions.DependencyInjection;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Windows.Commands;
using SolveLix.Windows.Dialogs;

namespace SolveLix.Windows;

public static class WindowsDependencyExtensions
{
    /// <summary>
    /// Registers the dialog and message service, the command factory and the standard dialog
    /// buttons. The file pickers (<see cref="OpenDialogService"/>) and the dialog owner come from
    /// the application, which knows where paths are remembered and which window owns dialogs.
    /// </summary>
    public static void AddWindowsDependencies(this IServiceCollection services)
    {
        services.Add(new ServiceDescriptor(typeof(IWindowsService), typeof(WindowsService), ServiceLifetime.Singleton));
        services.Add(new ServiceDescriptor(typeof(ICommandFactory), typeof(CommandFactory), ServiceLifetime.Singleton));
        services.Add(new ServiceDescriptor(typeof(IDialogCommands), typeof(DialogCommands), ServiceLifetime.Singleton));
    }
}
