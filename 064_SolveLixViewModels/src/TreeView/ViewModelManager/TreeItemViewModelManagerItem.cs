/*
 * Wraps one tree view model, turning its child-collection changes and property-tracker
 * notifications into events for the manager. It also holds the dependency records this item owns
 * and the back-references that other items hold on it. A tracker notification without values
 * counts as a plain property change. When values are given, each property's extractor is run over
 * them to find referenced keys. For a property that yields keys, its old record is removed and
 * announced before the new one is added and announced, so the manager drops stale back-references
 * first. Both lists are created lazily.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.TreeView.ViewModelManager;

internal sealed class TreeItemViewModelManagerItem : IDependenciesItem, IDisposable
{
    /// <summary>
    /// May be null, in which case no property change is ever reported and InitDepends adds nothing.
    /// </summary>
    private IPropertyChangeTracker? _propertyTracker;

    private List<TreeItemDepend>? _depends;

    private List<TreeItemReference>? _references;

    public TreeItemViewModelManagerItem(ITreeItemViewModel viewModel, IPropertyChangeTracker? propertyTracker)
    {
        ViewModel = viewModel;
        ViewModel.Children.CollectionChanged += Children_CollectionChanged;
        _propertyTracker = propertyTracker;
        // A null tracker is allowed; the item then does not listen for property changes.
        if (_propertyTracker != null) _propertyTracker.Changed += PropertyTracker_Changed;
    }

    public event EventHandler<TreeItemViewModelChangedEventArgs>? Changed;

    private void OnChanged(TreeItemViewModelChangeAction action, ITreeItemViewModel[]? items)
    {
        OnChanged(new TreeItemViewModelChangedEventArgs(action, items, null));
    }

    /// <summary>
    /// A call with only an action binds here, since the items overload has no default, so
    /// ChangeProperty carries no items and no depends.
    /// </summary>
    private void OnChanged(TreeItemViewModelChangeAction action, TreeItemDepend[]? depends = null)
    {
        OnChanged(new TreeItemViewModelChangedEventArgs(action, null, depends));
    }

    private void OnChanged(TreeItemViewModelChangedEventArgs args)
    {
        Changed?.Invoke(this, args);
    }

    private void Children_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
            {
                // Every new child must be an ITreeItemViewModel, or the cast throws before
                // anything is reported.
                var items = e.NewItems!.Cast<ITreeItemViewModel>().ToArray();
                OnChanged(TreeItemViewModelChangeAction.AddChild, items);
                break;
            }

            case NotifyCollectionChangedAction.Remove:
            {
                var items = e.OldItems!.Cast<ITreeItemViewModel>().ToArray();
                OnChanged(TreeItemViewModelChangeAction.RemoveChild, items);
                break;
            }

            // A move changes only order, not membership, so the manager has nothing to update.
            case NotifyCollectionChangedAction.Move:
                break;

            // Replace and Reset are not mapped to manager events, so a collection raising them
            // fails here.
            case NotifyCollectionChangedAction.Replace:
            case NotifyCollectionChangedAction.Reset:
                throw new NotSupportedException();

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void PropertyTracker_Changed(object? sender, TrackerPropertyChangedEventArgs e)
    {
        if (e.Values == null)
        {
            OnChanged(TreeItemViewModelChangeAction.ChangeProperty);
        }
        else
        {
            AddDepends(e.Values);
        }
    }

    private static IEnumerable<TreeItemDepend> GetDepends(TrackerPropertyValue[] values)
    {
        foreach (var value in values)
        {
            var property = value.Path.Property;
            if (property.Extractor != null)
            {
                var treeItemKeys = property.Extractor!.ExtractDepends(value).ToArray();
                // A record is made only when the extractor yields at least one key, so a property
                // whose new value refers to nothing adds no record.
                if (treeItemKeys.Length != 0) yield return new TreeItemDepend(property, treeItemKeys);
            }
        }
    }

    private void AddDepends(TrackerPropertyValue[] values)
    {
        // A null array comes from InitDepends when there is no tracker.
        if (values == null || values.Length == 0) return;
        var newDepends = GetDepends(values).ToArray();
        // Example: existing records for properties A and B, new values yield keys only for A; A's
        // old record is removed and announced, the new A is appended, and B stays.
        var removeDepends = Depends.Where(d => newDepends.Any(nd => nd.Property.Equals(d.Property))).ToArray();
        if (removeDepends.Length != 0)
        {
            Depends.RemoveAll(d => removeDepends.Contains(d));
            OnChanged(TreeItemViewModelChangeAction.RemoveReference, removeDepends);
        }

        Depends.AddRange(newDepends);

        // Raised even when no records were found, so the manager still sets Changed.
        OnChanged(TreeItemViewModelChangeAction.AddReference, newDepends);
    }

    public TreeItemKey Key => ViewModel.TreeKey;

    public ITreeItemViewModel ViewModel { get; private set; }

    /// <summary>
    /// Tests the field directly so that checking does not create the list.
    /// </summary>
    public bool HasDepends => _depends != null && _depends.Count != 0;

    public List<TreeItemDepend> Depends => _depends ??= new List<TreeItemDepend>();

    IReadOnlyCollection<TreeItemDepend> IDependenciesItem.Depends => Depends;

    public bool HasReferences => _references != null && _references.Count != 0;

    public List<TreeItemReference> References => _references ??= new List<TreeItemReference>();

    IReadOnlyCollection<TreeItemReference> IDependenciesItem.References => References;

    internal void InitDepends()
    {
        var values = _propertyTracker?.GetAllProperties(false).ToArray();
        AddDepends(values);
    }

    public void Dispose()
    {
        // A disposed item has a null view model, so a second call returns at once.
        if (ViewModel == null) return;
        ViewModel.Children.CollectionChanged -= Children_CollectionChanged;
        ViewModel = null!;
        if (_propertyTracker != null)
        {
            _propertyTracker.Changed -= PropertyTracker_Changed;
            _propertyTracker = null;
        }
    }

    public override string ToString()
    {
        return $"{ViewModel.Properties.Name} Depends:{(HasDepends ? Depends.Count : 0)}, References: {(HasReferences ? References.Count : 0)}";
    }
}
