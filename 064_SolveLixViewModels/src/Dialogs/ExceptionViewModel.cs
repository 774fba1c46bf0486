/*
 * Shows an error message under a caller-supplied header with a single Ok button; the message can
 * still be changed after construction, while the header is fixed.
 */
using System.Diagnostics;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.ViewModels.Dialogs
{
    public sealed class ExceptionViewModel : StandardDialogContentViewModel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly string _header;

        public ExceptionViewModel(IDialogCommands commands, string header, string message)
            : base(commands, DialogButtons.Ok)
        {
            _header = header;
            Message = message;
        }

        public override string Header => _header;

        public string Message { get; set; }
    }
}
