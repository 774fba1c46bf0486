/*
 * Receives a selected item change through its event arguments.
 */
namespace SolveLix.ViewModels.Services
{
    public interface ISelectedItemObserver
    {
        void ChangeSelectedItem(SelectedItemEventArgs args);
    }
}
