using System;
using System.Windows.Input;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.Windows.Commands;

/// <summary>
/// A named command over delegates. CanExecuteChanged follows WPF's requery, so bound controls
/// also refresh on their own; the display name is read from its source on every access.
/// </summary>
internal class CustomCommand : ICustomCommand
{
    private readonly Action<object> _execute;
    private readonly Func<object, bool> _canExecute;
    private readonly object _displayName;

    public CustomCommand(string name, object displayName, string image, Action<object> execute, Func<object, bool> canExecute)
    {
        Name = name;
        Image = image;
        _displayName = displayName;
        _execute = execute;
        _canExecute = canExecute;
    }

    public string Name { get; }

    public string DisplayName => _displayName?.ToString() ?? Name;

    public string Image { get; }

    public CommandType Type => CommandType.Custom;

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

    public void Execute(object parameter) => _execute?.Invoke(parameter);

    public void RaiseCanExecuteChanged() => CommandManager.InvalidateRequerySuggested();
}
