/*
 * Keeps every selection observer in step and records a bounded history of selections for back and
 * forward navigation. A change raised by the selected-item service goes to each observer except
 * the one that started it. Unless the change came from navigation, its tree paths are appended to
 * the history. The navigation commands move an index through that history, resolve the stored path
 * back to a tree item, and replay it through the same change path with a flag set, so no entry is
 * written. A re-entrancy flag drops changes raised while one is being handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SolveLix.Common.Resources;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Folders;
using SolveLix.ViewModels.Properties;

namespace SolveLix.ViewModels.Services;

public abstract class SelectedItemManager : ISelectedItemManager, IDisposable
{
    protected SelectedItemManager(ICommandFactory commandFactory, ISelectedItemService service,
        ITreeItemViewModelResolver treeItemViewModelResolver, IEnumerable<ISelectedItemObserver> observers)
    {
        _service = service;
        // Subscribed here and removed in Dispose; until Dispose runs, the service's event keeps
        // this manager referenced.
        _service.Changed += Service_Changed;

        RegisterCommands(commandFactory);

        TreeItemViewModelResolver = treeItemViewModelResolver;
        ItemsHistory = new List<HistoryRecord>(HistorySize);
        // No history items yet
        CurrentHistoryIndex = -1;

        // A null observer sequence becomes an empty array.
        _observers = (observers ?? []).ToArray();
    }

    private ITreeItemViewModelResolver TreeItemViewModelResolver { get; set; }

    protected List<HistoryRecord> ItemsHistory { get; private set; }

    protected int CurrentHistoryIndex { get; private set; }

    private void Service_Changed(object? sender, SelectedItemEventArgs e)
    {
        ChangeSelectedItem(e);
    }

    public ICommand NavigateBackward { get; private set; }

    public ICommand NavigateForward { get; private set; }

    public ICommand NavigateDocumentBackward { get; private set; }

    public ICommand NavigateDocumentForward { get; private set; }

    private void ChangeSelectedItem(SelectedItemEventArgs args)
    {
        // Observers that raise a selection change while being notified re-enter here; this flag
        // drops those nested calls instead of looping.
        if (_changing)
        {
            return;
        }

        _changing = true;
        try
        {
            // Share new active value to all observers
            foreach (var observer in _observers)
            {
                // The initiator already shows the new item, so it is not told again; navigation
                // passes null as the initiator, so every observer is notified then.
                if (!ReferenceEquals(observer, args.InitiatedObserver))
                {
                    observer.ChangeSelectedItem(args);
                }
            }

            // Make history entry only for new items
            HistoryRecord? trackingRecord = null;
            // Navigation replays an existing entry and must not add one, because adding would cut
            // off every entry after the current index.
            if (!_changeByNavigation)
            {
                if (args.Item != null)
                {
                    trackingRecord = new HistoryRecord(args.Item.NavigationItem.GetTreePath(),
                        args.Item.GetTreePath());

                    // Add initial item to history
                    if (ItemsHistory.Count == 0)
                    {
                        // _lastItemPath holds the previous tracked record. It is null on the very
                        // first change, which AddItemToHistory ignores, but after ClearHistory it
                        // puts the last selection back as the first entry.
                        AddItemToHistory(_lastItemPath);
                    }

                    AddItemToHistory(trackingRecord);
                }
            }

            // Navigation or a null item leaves this null, so a later first entry has no
            // predecessor to restore.
            _lastItemPath = trackingRecord;
        }
        finally
        {
            _changing = false;
        }
    }

    /// <summary>
    /// Stores the two tree paths of a selection: NavigationItem decides whether a new entry is
    /// added, and Item is what navigation resolves back to a tree item.
    /// </summary>
    protected sealed class HistoryRecord
    {
        public HistoryRecord(string navigationItem, string item)
        {
            NavigationItem = navigationItem;
            Item = item;
        }

        public string NavigationItem { get; private set; }

        public string Item { get; private set; }
    }

    private void RegisterCommands(ICommandFactory commandFactory)
    {
        NavigateBackward = commandFactory.CreateCommand(nameof(NavigateBackward), DoNavigateBackward,
            CanNavigateBackward);
        NavigateForward = commandFactory.CreateCommand(nameof(NavigateForward), DoNavigateForward, CanNavigateForward);
        NavigateDocumentBackward = commandFactory.CreateCommand(nameof(NavigateDocumentBackward),
            DoNavigateDocumentBackward, CanNavigateDocumentBackward);
        NavigateDocumentForward = commandFactory.CreateCommand(nameof(NavigateDocumentForward),
            DoNavigateDocumentForward, CanNavigateDocumentForward);
    }

    private void AddItemToHistory(HistoryRecord? record)
    {
        // Records without a navigation path are never stored and leave the index untouched.
        if (record == null || string.IsNullOrEmpty(record.NavigationItem))
        {
            return;
        }

        // Is new item inserted to middle of history. Remove all after inserted item.
        if (CurrentHistoryIndex < ItemsHistory.Count - 1)
        {
            // Remove all ythe next elements
            ItemsHistory.RemoveRange(CurrentHistoryIndex + 1, ItemsHistory.Count - CurrentHistoryIndex - 1);
        }

        // History is full. Remove first element
        if (ItemsHistory.Count == HistorySize)
        {
            ItemsHistory.RemoveAt(0);
        }

        // Consecutive selections under the same navigation item keep only the first record, though
        // the trimming above still happens. Example: with history [A, B, C] at index 0, selecting
        // D drops B and C and leaves [A, D] with index 1.
        if (ItemsHistory.Count == 0 || ItemsHistory[^1].NavigationItem != record.NavigationItem)
        {
            ItemsHistory.Add(record);
        }

        // Take index of last element. It is item instead of document
        CurrentHistoryIndex = ItemsHistory.Count - 1;
    }

    private void DoNavigateForward()
    {
        if (!CanNavigateForward())
        {
            return;
        }

        MoveToItem(1);
    }

    private bool CanNavigateForward()
    {
        // Forward needs an entry after the current one.
        return (CurrentHistoryIndex < ItemsHistory.Count - 1);
    }

    private void DoNavigateBackward()
    {
        if (!CanNavigateBackward())
        {
            return;
        }

        MoveToItem(-1);
    }

    private bool CanNavigateBackward()
    {
        // Backward needs an entry before the current one; at index 0 there is nowhere to go.
        return CurrentHistoryIndex > 0;
    }

    private void MoveToItem(int shift, bool shiftDocument = false)
    {
        if (!shiftDocument)
        {
            // Plain navigation moves exactly one step, clamped by ShiftHistoryIndex.
            CurrentHistoryIndex = ShiftHistoryIndex(CurrentHistoryIndex, shift);
        }
        else
        {
            var priorItem = GetItem(CurrentHistoryIndex);
            ITreeItemViewModel? priorDocument = null;
            if (priorItem != null)
            {
                priorDocument = priorItem.DocumentViewModel;
            }

            ITreeItemViewModel? item;
            // Document navigation keeps stepping while the item belongs to the same document it
            // started from. It stops at either end of the history or when no item resolves, so one
            // command can skip several entries.
            do
            {
                CurrentHistoryIndex = ShiftHistoryIndex(CurrentHistoryIndex, shift);
                item = GetItem(CurrentHistoryIndex);
            } while ((item != null) && ReferenceEquals(item.DocumentViewModel, priorDocument) &&
                     ((0 < CurrentHistoryIndex) && (CurrentHistoryIndex < ItemsHistory.Count - 1)));
        }

        // With a non-empty history the index is not left at -1; the first entry is selected
        // instead.
        if ((CurrentHistoryIndex == -1) && (ItemsHistory.Count != 0))
        {
            CurrentHistoryIndex = 0;
        }

        // GetItem may prune unresolved entries and lower CurrentHistoryIndex before the selection
        // is replayed.
        ChangeItemByNavigation(GetItem(CurrentHistoryIndex));
    }

    private ITreeItemViewModel? GetItem(int historyIndex)
    {
        // -1 means there is no current entry.
        if (historyIndex == -1)
        {
            return null;
        }

        ITreeItemViewModel? result;
        do
        {
            // An entry whose path no longer resolves is removed, and the next one moves into this
            // index and is tried (the previous one when the last entry was removed). Returns null
            // once history is empty.
            var item = ItemsHistory[historyIndex];
            result = TreeItemViewModelResolver.Resolve(item.Item);

            // Wrooong node (maybe it was removed)
            if (result == null)
            {
                ItemsHistory.RemoveAt(historyIndex);
                historyIndex = Math.Min(historyIndex, ItemsHistory.Count - 1);
                // Keeps the current index inside the shortened list.
                CurrentHistoryIndex = Math.Min(CurrentHistoryIndex, ItemsHistory.Count - 1);
            }

            // Search for another history item
        } while ((result == null) && (ItemsHistory.Count != 0));

        return result;
    }

    private int ShiftHistoryIndex(int index, int shift)
    {
        // The result ranges from -1 to Count-1: with 3 entries, index 2 shifted by +1 stays 2, and
        // index 0 shifted by -1 becomes -1.
        return Math.Min(Math.Max(index + shift, -1), ItemsHistory.Count - 1);
    }

    private void DoNavigateDocumentForward()
    {
        if (!CanNavigateDocumentForward())
        {
            return;
        }

        MoveToItem(1, true);
    }

    private bool CanNavigateDocumentForward()
    {
        // The conditions match the single-step commands; the document commands differ only in how
        // far MoveToItem steps.
        return (CurrentHistoryIndex < ItemsHistory.Count - 1);
    }

    private void DoNavigateDocumentBackward()
    {
        if (!CanNavigateDocumentBackward())
        {
            return;
        }

        MoveToItem(-1, true);
    }

    private bool CanNavigateDocumentBackward()
    {
        return CurrentHistoryIndex > 0;
    }

    private void ChangeItemByNavigation(ITreeItemViewModel? item)
    {
        // Set around the replay so ChangeSelectedItem skips history recording; the finally clears
        // it even if an observer throws.
        _changeByNavigation = true;
        try
        {
            ChangeSelectedItem(new SelectedItemEventArgs(item, false, null));
        }
        finally
        {
            _changeByNavigation = false;
        }
    }

    protected void ClearHistory()
    {
        // Returns to the empty state set up by the constructor; _lastItemPath is kept.
        ItemsHistory.Clear();
        CurrentHistoryIndex = -1;
    }

    /// <summary>
    /// Caps the history at 20 entries; when a new entry arrives on a full list, the oldest is
    /// dropped.
    /// </summary>
    private const int HistorySize = 20;
    private ISelectedItemService _service;
    private bool _changing;
    private readonly ISelectedItemObserver[] _observers;
    private bool _changeByNavigation;
    private HistoryRecord? _lastItemPath;

    public void Dispose()
    {
        // The null check makes repeated Dispose calls do nothing.
        if (_service != null)
        {
            _service.Changed -= Service_Changed;
            _service = null!;
        }
    }
}
