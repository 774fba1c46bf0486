using System;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.Windows.Commands;

/// <summary>
/// Creates the commands view models expose. A generic command passes the parameter it is given
/// to its delegates (null as default); a parameter of another type makes it not executable.
/// </summary>
public sealed class CommandFactory : ICommandFactory
{
    public ICustomCommand CreateCommand(string name, Action execute, Func<bool> canExecute = null, string image = null, object displayName = null)
    {
        return new CustomCommand(name, displayName, image, _ => execute(), canExecute == null ? null : _ => canExecute());
    }

    public ICustomCommand CreateCommand<T>(string name, Action<T> execute, Func<T, bool> canExecute = null)
    {
        return new CustomCommand(name, null, null, p => { if (p is null or T) execute(p is T t ? t : default); },
            p => (p is null or T) && (canExecute == null || canExecute(p is T t ? t : default)));
    }
}
