using SolveLix.Services.Contracts.Commands;

namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// A dialog footer button; pressing it closes the dialog with <see cref="Result"/>.
    /// </summary>
    public interface IDialogCommand : ICustomCommand
    {
        DialogResult Result { get; }
    }
}
