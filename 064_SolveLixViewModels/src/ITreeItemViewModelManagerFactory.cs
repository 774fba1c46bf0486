/*
 * Builds a tree item view model manager for a given root tree item.
 */
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.ViewModelManager;

namespace SolveLix.ViewModels
{
    public interface ITreeItemViewModelManagerFactory
    {
        TreeItemViewModelManager Create(ITreeItemViewModel root);
    }
}
