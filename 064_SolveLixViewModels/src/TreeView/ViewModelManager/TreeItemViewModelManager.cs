/*
 * Indexes every view model of a tree by its key, wrapping each in a manager item that watches its
 * children and property tracker. Construction registers the root and all descendants first and
 * only then initialises dependencies, so each dependency key resolves against a complete
 * dictionary. Item events keep the index in step: added subtrees are registered and then
 * initialised, removed view models are unsubscribed and disposed, and dependency records become
 * back-references on the items they point at. Every handled event sets Changed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.TreeView.ViewModelManager;

[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class TreeItemViewModelManager
{
    /// <summary>
    /// One entry per tree key, which is the view model's TreeKey at the time it was added.
    /// </summary>
    private readonly Dictionary<TreeItemKey, TreeItemViewModelManagerItem> _dict;

    public TreeItemViewModelManager(ITreeItemViewModel root, IPropertyChangeTrackerManager propertyChangeTrackerManager)
    {
        var sw = Stopwatch.StartNew();
        PropertyChangeTrackerManager = propertyChangeTrackerManager;
        _dict = new Dictionary<TreeItemKey, TreeItemViewModelManagerItem>();
        AddViewModel(root);
        foreach (var vm in root.Children.Recursive())
        {
            AddViewModel(vm);
        }

        // Runs after the whole tree is registered, because AddReference skips keys that have no
        // entry yet.
        foreach (var item in _dict.Values)
        {
            item.InitDepends();
        }

        // InitDepends raises AddReference events, which set Changed through Item_Changed, so it is
        // cleared once loading is done.
        Changed = false;
        sw.Stop();
    }

    private IPropertyChangeTrackerManager PropertyChangeTrackerManager { get; set; }

    public bool Changed { get; set; }

    public ITreeItemViewModel? Resolve(TreeItemKey key)
    {
        var item = ResolveItem(key);
        return item?.ViewModel;
    }

    private TreeItemViewModelManagerItem? ResolveItem(TreeItemKey key)
    {
        _dict.TryGetValue(key, out var result);
        return result;
    }

    private TreeItemViewModelManagerItem? AddViewModel(ITreeItemViewModel viewModel)
    {
        // A key that is already present is skipped and null is returned, so the first registration
        // wins and AddChild collects only newly created items.
        if (_dict.ContainsKey(viewModel.TreeKey)) return null;
        var item = new TreeItemViewModelManagerItem(viewModel, PropertyChangeTrackerManager.GetChangeTracker(viewModel.Properties));
        _dict.Add(item.Key, item);
        item.Changed += Item_Changed;
        return item;
    }

    private void RemoveViewModel(ITreeItemViewModel viewModel)
    {
        // An unregistered view model is ignored; otherwise the handler is detached before Dispose
        // so the item raises nothing further here.
        if (!_dict.TryGetValue(viewModel.TreeKey, out var existing)) return;
        existing.Changed -= Item_Changed;
        _dict.Remove(existing.Key);
        existing.Dispose();
    }

    private void AddReference(ITreeItemViewModel sender, TreeItemDepend depend)
    {
        foreach (var key in depend.Depends)
        {
            // A key with no registered item is skipped, and no back-reference is recorded for it.
            var refVm = ResolveItem(key);
            refVm?.References.Add(new TreeItemReference(depend.Property, sender.TreeKey));
        }
    }

    private void RemoveReference(ITreeItemViewModel sender, TreeItemDepend depend)
    {
        foreach (var key in depend.Depends)
        {
            var refVm = ResolveItem(key);
            // Only references that match both the property and the sender's key are removed, so
            // other properties of the same sender keep theirs.
            refVm?.References.RemoveAll(r => r.Property.Equals(depend.Property) && r.Reference == sender.TreeKey);
        }
    }

    private void Item_Changed(object? sender, TreeItemViewModelChangedEventArgs e)
    {
        switch (e.Action)
        {
            case TreeItemViewModelChangeAction.AddChild:
                // The added items and their descendants are all registered before any dependencies
                // are read.
                var added = new List<TreeItemViewModelManagerItem>();
                // Each added view model is registered with all its descendants before any
                // dependency is read, so references between the new items resolve.
                foreach (var vm in e.Items!)
                {
                    if (AddViewModel(vm) is { } item) added.Add(item);
                    foreach (var child in vm.Children.Recursive())
                    {
                        if (AddViewModel(child) is { } childItem) added.Add(childItem);
                    }
                }
                foreach (var addedItem in added)
                {
                    addedItem.InitDepends();
                }
                Changed = true;
                break;

            case TreeItemViewModelChangeAction.RemoveChild:
                foreach (var vm in e.Items!)
                {
                    RemoveViewModel(vm);
                }
                Changed = true;
                break;

            case TreeItemViewModelChangeAction.AddReference:
                // The sender is the item that raised the event; Item_Changed is subscribed only in
                // AddViewModel, so it is always a manager item.
                var owner = ((TreeItemViewModelManagerItem)sender!).ViewModel;
                foreach (var depend in e.Depends!)
                {
                    AddReference(owner, depend);
                }
                Changed = true;
                break;

            case TreeItemViewModelChangeAction.RemoveReference:
                var removeOwner = ((TreeItemViewModelManagerItem)sender!).ViewModel;
                foreach (var depend in e.Depends!)
                {
                    RemoveReference(removeOwner, depend);
                }
                Changed = true;
                break;

            case TreeItemViewModelChangeAction.ChangeProperty:
                Changed = true;
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Returns the registered item for this view model, or null for a null view model or an
    /// unregistered key.
    /// </summary>
    public IDependenciesItem? ResolveDependenciesItem(ITreeItemViewModel? item)
    {
        if (item == null) return null;
        return ResolveDependenciesItem(item.TreeKey);
    }

    public IDependenciesItem? ResolveDependenciesItem(TreeItemKey key)
    {
        if (key == null) return null;
        return ResolveItem(key);
    }
}
