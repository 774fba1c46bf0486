/*
 * Declares a factory that builds a TreeItemViewModelManager from a root tree item.
 */
using SolveLix.ViewModels.Data;

namespace SolveLix.ViewModels.TreeView.ViewModelManager
{
    public interface ITreeItemViewModelManagerFactory
    {
        TreeItemViewModelManager Create(ITreeItemViewModel root);
    }
}
