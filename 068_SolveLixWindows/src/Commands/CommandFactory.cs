using System;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.Windows.Commands;

/// <summary>
/// Creates the commands view models expose. A generic command passes the parameter it is given
/// to its delegates, and a parameter of another type counts as default.
/// </summary>
public sealed class CommandFactory : ICommandFactory
{
    public ICustomCommand CreateCommand(string name, Action execute, Func<bool> canExecute = null, string image = null, object displayName = null)
    {
        return new CustomCommand(name, displayName, image, _ => execute(), canExecute == null ? null : _ => canExecute());
    }

    public ICustomCommand CreateCommand<T>(string name, Action<T> execute, Func<T, bool> canExecute = null)
    {
        return new CustomCommand(name, null, null, p => execute(p is T t ? t : default),
            canExecute == null ? null : p => canExecute(p is T t ? t : default));
    }
}
