/*
 * Relays each ChangeSelectedItem call to the subscribers of Changed, passing itself as sender;
 * with no subscribers, the call does nothing.
 */
using System;

namespace SolveLix.ViewModels.Services;

internal sealed class SelectedItemService : ISelectedItemService, ISelectedItemObserver
{
    public void ChangeSelectedItem(SelectedItemEventArgs args)
    {
        EventHandler<SelectedItemEventArgs>? handler = Changed;
        if (handler != null)
        {
            handler(this, args);
        }
    }

    public event EventHandler<SelectedItemEventArgs> Changed;

}
