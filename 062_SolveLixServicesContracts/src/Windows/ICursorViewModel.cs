using System.Windows.Input;

namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// A view model whose view shows the cursor it exposes.
    /// </summary>
    public interface ICursorViewModel
    {
        Cursor Cursor { get; set; }
    }
}
