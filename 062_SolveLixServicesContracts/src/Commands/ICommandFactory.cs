using System;

namespace SolveLix.Services.Contracts.Commands
{
    /// <summary>
    /// Creates the commands view models expose.
    /// </summary>
    public interface ICommandFactory
    {
        /// <summary>
        /// A null canExecute means always executable. image and displayName are what views show;
        /// displayName is the caller's string resource.
        /// </summary>
        ICustomCommand CreateCommand(string name, Action execute, Func<bool> canExecute = null, string image = null, object displayName = null);

        ICustomCommand CreateCommand<T>(string name, Action<T> execute, Func<T, bool> canExecute = null);
    }
}
