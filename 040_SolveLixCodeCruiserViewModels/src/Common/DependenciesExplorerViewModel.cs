/*
 * Shows, for the item selected in the tree, the items it depends on and the items that refer to
 * it, each tagged with the property the link runs through. On every selection change it resolves
 * the item's dependency data through the resolver, drops both cached lists and raises change
 * notifications. The lists are rebuilt lazily on the next read, each key resolved to a tree item
 * and sorted by name. The solution observer methods do nothing here.
 */
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.ViewModelManager;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Common;
public sealed class DependenciesExplorerViewModel : NotifyObject, ISolutionObserver, ISelectedItemObserver, IDependenciesExplorer
{
    #region Construction
    public DependenciesExplorerViewModel(ITreeItemViewModelResolver map)
    {
        SolutionMap = map;
    }
    #endregion

    #region Properties
    private ITreeItemViewModelResolver SolutionMap { get; set; }
    private IDependenciesItem? SelectedItem { get; set; } 
    /// <summary>
    /// Built once per selection and cached as an array, so repeated binding reads don't resolve
    /// every key again; a null field forces a rebuild.
    /// </summary>
    public IEnumerable<ReferenceLinkViewModel> Depends => _depends ??= GetDepends().OrderBy(o=>o.ItemName).ToArray();
    private ReferenceLinkViewModel[]? _depends;
    public IEnumerable<ReferenceLinkViewModel> References => _references ??= GetReferences().OrderBy(o => o.ItemName).ToArray();
    private ReferenceLinkViewModel[]? _references;
    public ICustomCommand GoToCommand => SolutionMap.GotoCommand;
    #endregion

    #region Methods
    private IEnumerable<ReferenceLinkViewModel> GetDepends()
    {
        if (SelectedItem == null)
            yield break;

        // Each entry pairs one property with several target keys, so one link is produced per key,
        // all sharing that property.
        foreach (var item in SelectedItem.Depends)
        {
            foreach (var depend in item.Depends)
                yield return CreateLink(item.Property, depend);
        }
    }
    private IEnumerable<ReferenceLinkViewModel> GetReferences()
    {
        if (SelectedItem == null)
            yield break;

        foreach (var item in SelectedItem.References)
            yield return CreateLink(item.Property, item.Reference);
    }
    private ReferenceLinkViewModel CreateLink(PropertyDefinition property, TreeItemKey treeItemKey)
    {
        return new ReferenceLinkViewModel(property, SolutionMap.Resolve(treeItemKey), GoToCommand);
    }
    #endregion

    #region Implicit Implementation
    void ISolutionObserver.UpdateSolution(IViewModelSolutionServiceContext context) { }
    void ISolutionObserver.SaveSolutionLayout(SolutionLayoutSettings settings) { }
    void ISolutionObserver.RestoreSolutionLayout(ITreeItemViewModelResolver solutionMap, SolutionLayoutSettings settings) { }
    void ISelectedItemObserver.ChangeSelectedItem(SelectedItemEventArgs args)
    {
        var item = args.Item;
        // With no item the dependency data is null, and both getters then yield empty sequences.
        SelectedItem = item == null ? null : SolutionMap.ResolveDependencies(item.TreeKey);
        // The caches are cleared before the notification so bound views read the new selection's
        // links, not the previous ones.
        _depends = null;
        _references = null;
        OnPropertiesChanged(nameof(Depends), nameof(References));
    } 
    #endregion

}
