using System;
using System.ComponentModel;
using BusinessFramework.Client.Contracts.Actions;

namespace BusinessFramework.Client.Contracts.Screens
{
    /// <summary>
    /// Команда с поведением на экранной форме
    /// </summary>
    public interface IScreenCommand : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when CanExecute changes, so toolbars and menus can refresh their state.
        /// </summary>
        event EventHandler CanExecuteChanged;

        /// <summary>
        /// Receives the screen action that was invoked, so one command can serve several actions.
        /// </summary>
        void Execute(ScreenActionCommand command);
        bool CanExecute { get; }
    }
}
