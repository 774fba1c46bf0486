using System.Windows.Input;

namespace SolveLix.Services.Contracts.Commands
{
    /// <summary>
    /// A named command with the text and image a view shows for it.
    /// </summary>
    public interface ICustomCommand : ICommand
    {
        string Name { get; }

        string DisplayName { get; }

        string Image { get; }

        CommandType Type { get; }

        /// <summary>
        /// Raises CanExecuteChanged so bound controls query CanExecute again.
        /// </summary>
        void RaiseCanExecuteChanged();
    }
}
