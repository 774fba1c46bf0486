/*
 * Lets a checked list item receive its new checked state.
 */
namespace SolveLix.ViewModels.Controls
{
    public interface ICheckedListItem
    {
        void CheckChanged(bool newValue);
    }
}
