/*
 * Contract for child reordering: a general permission, per-item up and down checks, and a
 * shift-based move.
 */
namespace SolveLix.ViewModels.TreeView
{
    public interface IMovableChildrenContainer
    {
        bool CanChildrenMove { get; }

        bool CanMoveUp(ITreeItemViewModel item);

        bool CanMoveDown(ITreeItemViewModel item);

        void MoveChild(ITreeItemViewModel startingModel, int shift);
    }
}
