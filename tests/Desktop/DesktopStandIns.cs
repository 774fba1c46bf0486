using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace CodeCruiser.Tests.Desktop;

/// <summary>
/// The desktop's windows, dialogs and commands (WPF), which the view models take but a run
/// without a window does not show.
/// </summary>
internal static class DesktopStandIns
{
    public static IServiceCollection AddDesktopStandIns(this IServiceCollection services)
    {
        services.AddSingleton<IWindowsService, Windows>();
        services.AddSingleton<ICommandFactory, Commands>();
        services.AddSingleton(Absent<IOpenDialogService>());
        services.AddSingleton(Absent<ICodeCruiserDialogCommands>());
        services.AddSingleton(Absent<IDialogCommands>());
        services.AddSingleton(Absent<ISignInService>());
        return services;
    }

    /// <summary>
    /// A desktop service the view models take but this run never calls.
    /// </summary>
    public static T Absent<T>() where T : class => DispatchProxy.Create<T, AbsentProxy>();

    public class AbsentProxy : DispatchProxy
    {
        protected override object Invoke(MethodInfo method, object[] args) => throw new NotSupportedException(method.Name);
    }

    /// <summary>
    /// The program's settings service reads SettingsMetadata, which keeps the main window's state
    /// (WPF's WindowState) and cannot load here, and no DispatchProxy of the interface loads
    /// either; the calls a test makes read no settings.
    /// </summary>
    public sealed class NoSettings : ISettingsService
    {
        public SettingsMetadata Common => throw new NotSupportedException();
        public SignInMetadata SignIn => throw new NotSupportedException();
        public event EventHandler SettingsChanged { add { } remove { } }
        public void Save() => throw new NotSupportedException();
        public T GetSettingsData<T>() where T : ISettingsData, new() => throw new NotSupportedException();
        public void ResetToDefault<T>() where T : ISettingsData, new() => throw new NotSupportedException();
        public void SaveSettings<T>(T settings) where T : ISettingsData => throw new NotSupportedException();
    }

    private sealed class Windows : IWindowsService
    {
        public DialogResult ShowDialog(object viewModel) => throw new NotSupportedException();
        public bool ShowConfirm(string message, string caption) => throw new NotSupportedException(message);
        public void ShowMessage(string message, string caption) { }
        public void ShowWarning(string message, string caption) => throw new NotSupportedException(message);
        public void ShowError(string message, string caption = null) => throw new InvalidOperationException(message);
    }

    private sealed class Commands : ICommandFactory
    {
        public ICustomCommand CreateCommand(string name, Action execute, Func<bool> canExecute = null, string image = null, object displayName = null) =>
            new Command(name, _ => execute(), _ => canExecute?.Invoke() ?? true);

        public ICustomCommand CreateCommand<T>(string name, Action<T> execute, Func<T, bool> canExecute = null) =>
            new Command(name, p => execute((T)p), p => canExecute?.Invoke((T)p) ?? true);
    }

    /// <summary>
    /// A command over its delegates; the program's (068) follows WPF's requery, which can't load here.
    /// </summary>
    private sealed class Command(string name, Action<object> execute, Func<object, bool> canExecute) : ICustomCommand
    {
        public string Name => name;
        public string DisplayName => name;
        public string Image => null;
        public CommandType Type => CommandType.Custom;
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => canExecute(parameter);
        public void Execute(object parameter) => execute(parameter);
        public void RaiseCanExecuteChanged() { }
    }
}
