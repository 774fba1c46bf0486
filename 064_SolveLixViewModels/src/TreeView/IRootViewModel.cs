/*
 * Tree root that may hold a view model factory and resolves items by key.
 */
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView.ViewModelManager;

namespace SolveLix.ViewModels.TreeView
{
    public interface IRootViewModel : ITreeItemViewModel
    {
        ITreeViewModelFactory? Factory { get; }

        ITreeItemViewModel? Resolve(TreeItemKey key);
    }
}
