/*
 * Null-tolerant accessor that returns an item's TreeKey, or null when the item itself is null.
 */
namespace SolveLix.Data.Contracts
{
    public static class TreeItemExtensions
    {
        public static TreeItemKey GetTreeKey(this ITreeItemKeyHolder item)
        {
            if (item == null) return null;
            return item.TreeKey;
        }
    }
}
