/*
 * Declares a single check for whether a given tree item model exists.
 */
namespace SolveLix.Data.Contracts.Maintaince;

public interface ITreeItemModelHolder
{
    bool Exists(ITreeItemModel model);
}
