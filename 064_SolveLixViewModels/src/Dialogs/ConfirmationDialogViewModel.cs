/*
 * Shows a message with an optional header. The buttons come either from a preset or from an
 * explicit list of commands. The preset constructor defaults to Yes, No and Cancel, while the
 * explicit constructor leaves the default and cancel commands null unless they are given.
 */
using System.Collections.Generic;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.ViewModels.Dialogs
{
    public sealed class ConfirmationDialogViewModel : StandardDialogContentViewModel
    {
        public ConfirmationDialogViewModel(IDialogCommands commands,
                                           string message,
                                           string header = null,
                                           DialogButtons buttons = DialogButtons.YesNoCancel)
            : base(commands, buttons)
        {
            Message = message;
            Header  = header;
        }

        public ConfirmationDialogViewModel(IReadOnlyCollection<IDialogCommand> commands,
                                           string message,
                                           string header = null,
                                           IDialogCommand defaultCommand = null,
                                           IDialogCommand cancelCommand = null)
            : base(commands, defaultCommand, cancelCommand)
        {
            Message = message;
            Header  = header;
        }

        /// <summary>
        /// Replaces the base header, which is null, with the value captured in the constructor.
        /// </summary>
        public override string Header { get; }

        public string Message { get; }
    }
}
