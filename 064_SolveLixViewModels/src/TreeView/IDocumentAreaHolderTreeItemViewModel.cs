/*
 * Tree item that also holds a document area and reports whether it is active.
 */
namespace SolveLix.ViewModels.TreeView
{
    public interface IDocumentAreaHolderTreeItemViewModel : ITreeItemViewModel, IDocumentAreaHolderViewModel
    {
        bool IsActive { get; }
    }
}
