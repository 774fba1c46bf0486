/*
 * Selection-change arguments that also carry the observer that started the change;
 * SelectedItemManager skips that observer when passing the change on.
 */
using SolveLix.ViewModels.TreeView;

namespace SolveLix.ViewModels.Services;

public sealed class SelectedItemEventArgs : SelectedItemChangedEventArgs
{
    public SelectedItemEventArgs(ITreeItemViewModel? value, bool selectAsListItem, ISelectedItemObserver? initiatedObserver)
    : base(value, selectAsListItem)
    {
        InitiatedObserver = initiatedObserver;
    }

    public ISelectedItemObserver? InitiatedObserver { get; private set; }
}
