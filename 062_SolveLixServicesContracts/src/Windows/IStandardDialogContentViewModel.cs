using System.Collections.Generic;

namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// Dialog content whose footer is built from <see cref="Commands"/>.
    /// </summary>
    public interface IStandardDialogContentViewModel : ICursorViewModel
    {
        string Header { get; }

        IReadOnlyCollection<IDialogCommand> Commands { get; }

        IDialogCommand DefaultCommand { get; }

        IDialogCommand CancelCommand { get; }

        bool CustomLayout { get; }

        bool CanPress(IDialogCommand command);

        /// <summary>
        /// False keeps the dialog open.
        /// </summary>
        bool Pressed(IDialogCommand command);

        /// <summary>
        /// False cancels closing the window.
        /// </summary>
        bool WindowClosing(IDialogCommand command);
    }
}
