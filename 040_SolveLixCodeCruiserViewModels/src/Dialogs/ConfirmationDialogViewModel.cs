/*
 * Dialog content that shows a message with an optional header. It is built either from a
 * predefined button set (Yes/No unless another is given) or from an explicit command collection
 * with optional default and cancel commands.
 */
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
	public sealed class ConfirmationDialogViewModel : StandardDialogContentViewModel
	{
		public ConfirmationDialogViewModel(IDialogCommands commands, string message, string header = null, DialogButtons buttons = DialogButtons.YesNo) : base(commands, buttons)
		{
			Message = message;
			Header = header;
		}
		public ConfirmationDialogViewModel(IReadOnlyCollection<IDialogCommand> commands, string message, string header = null, IDialogCommand defaultCommand = null, IDialogCommand cancelCommand = null) : base(commands, defaultCommand, cancelCommand)
		{
			Message = message;
			Header = header;
		}

		public override string Header { get; }

		public string Message { get; }
	}
}
