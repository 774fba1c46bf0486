/*
 * Lets an ordered checked list item receive its new order index.
 */
namespace SolveLix.ViewModels.Controls
{
    public interface IOrderedCheckedListItem
    {
        void OrderChanged(int orderIndex);
    }
}
