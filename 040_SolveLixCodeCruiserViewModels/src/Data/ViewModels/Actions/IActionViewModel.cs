/*
 * Tree item that exposes its underlying IAction model to callers.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    public interface IActionViewModel : ITreeItemViewModel
    {
        IAction Model { get; }
    }
}
