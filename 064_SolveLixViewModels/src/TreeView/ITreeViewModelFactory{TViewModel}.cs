/*
 * Creates view models of one type, either new or for a given model; covariant in TViewModel.
 */
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.TreeView
{
    public interface ITreeViewModelFactory<out TViewModel>
        where TViewModel : ITreeItemViewModel
    {
        TViewModel Create();
        
        TViewModel Create(ITreeItemModel model);
    }
}
