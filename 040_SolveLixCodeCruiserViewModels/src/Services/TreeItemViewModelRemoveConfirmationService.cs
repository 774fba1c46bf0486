/*
 * Asks the user to confirm removal of tree items and returns only the items they approve. Each
 * item's dependency info is looked up in the solution map. Items with no info or no references
 * share one summary dialog. Items that have references get one dialog each, listing what refers to
 * them. Every method here is an iterator or is called from one, so no dialog opens until the
 * caller enumerates the result, and enumerating it again shows the dialogs again.
 */
using VelveLia.Extensions.DependencyInjection;

using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Services;

[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class TreeItemViewModelRemoveConfirmationService : ITreeItemViewModelRemoveConfirmationService
{
    private readonly SolutionMapViewModel _solutionMapViewModel;
    private readonly IWindowsService _windowsService;

    public TreeItemViewModelRemoveConfirmationService(SolutionMapViewModel solutionMapViewModel, IWindowsService windowsService)
    {
        _solutionMapViewModel = solutionMapViewModel;
        _windowsService = windowsService;
    }

    /// <summary>
    /// Approved independent items come first, then approved referenced items. Duplicate entries in
    /// the array make ToDictionary throw before any dialog is shown.
    /// </summary>
    public IEnumerable<ITreeItemViewModel> Confirm(ITreeItemViewModel[] items)
    {
        // With no items there is nothing to ask, so no dialog opens.
        if (items.Length == 0)
        {
            yield break;
        }

        // Items whose dependency lookup returns null are confirmed together with the independent
        // items.
        var intemsWithDependencies = items.ToDictionary(i => i, i => _solutionMapViewModel.ResolveDependencies(i.TreeKey));

        // An item lands here when its lookup returned null or when it has no references, so the
        // two filters split every item between this array and the next.
        var independentItems = intemsWithDependencies
            .Where(p => p.Value is null || !p.Value.HasReferences)
            .Select(p => p.Key)
            .ToArray();

        // This is a single all-or-nothing dialog, so declining it drops every independent item at
        // once.
        foreach (var item in ConfirmIndependentItems(independentItems))
        {
            yield return item;
        }

        // Only items that are known to be referenced fall into this group.
        var dependencyItems = intemsWithDependencies
            .Where(p => p.Value is not null)
            .Where(p => p.Value.HasReferences)
            .ToArray();

        // Each item gets its own dialog, so the user can keep some of these items and drop others.
        foreach (var item in ConfirmDependencyItems(dependencyItems))
        {
            yield return item;
        }

        // When no item resolved dependency info, every item is confirmed together as if
        // independent. If only some resolved, the unresolved ones were offered with the
        // independent items.
        if (independentItems.Length == 0 && dependencyItems.Length == 0)
        {
            foreach (var item in ConfirmIndependentItems(items))
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// Empty input returns at once without showing a dialog; otherwise the text depends on how many
    /// distinct runtime types are present.
    /// </summary>
    private IEnumerable<ITreeItemViewModel> ConfirmIndependentItems(ITreeItemViewModel[] items)
    {
        if (items.Length == 0)
        {
            return items;
        }

        var body = string.Empty;
        var caption = string.Empty;
        // Grouping uses the runtime type rather than TypeName, so one shared type allows a
        // type-specific caption.
        if (items.GroupBy(i => i.GetType()).Count() == 1)
        {
            var firstItem = items[0];
            // A single item is named directly; several items of one type use the plural type name
            // and a newline-separated, name-sorted list of quoted names.
            if (items.Length == 1)
            {
                caption = string.Format(Resources.DeleteItemCaption, firstItem.TypeName.ToTitle());
                body = string.Format(Resources.DeleteItemMessage, firstItem.DisplayName, firstItem.TypeName.ToLower());
            }
            else
            {
                caption = string.Format(Resources.DeleteItemCaption, firstItem.TypePluralName.ToTitle());
                body = string.Format(Resources.DeleteItemsMessage, items.Length, firstItem.TypePluralName.ToLower(),
                    string.Join(System.Environment.NewLine, items.OrderBy(i => i.DisplayName).Select(i => "'" + i.DisplayName + "'")));
            }
        }
        else
        {
            // Mixed types, for example two files and one folder, use the generic mixed plural
            // name, and each listed line carries its own type, sorted by type and then by name.
            caption = string.Format(Resources.DeleteItemCaption, SolveLix.ViewModels.Properties.Resources.MixedTypePluralName.ToTitle());
            body = string.Format(Resources.DeleteItemsMessage, items.Length, SolveLix.ViewModels.Properties.Resources.MixedTypePluralName.ToLower(),
                string.Join(System.Environment.NewLine, items
                    .OrderBy(i => i.TypeName)
                    .ThenBy(i => i.DisplayName)
                    .Select(i => "'" + i.DisplayName + "' " + i.TypeName.ToLower())));
        }

        // The answer applies to the whole batch: declining returns an empty array and accepting
        // returns the input array unchanged.
        if (!_windowsService.ShowConfirm(body, caption))
        {
            return [];
        }

        return items;
    }

    /// <summary>
    /// Items are asked about in order of type name and then display name, and an item is yielded
    /// only when its own dialog is accepted.
    /// </summary>
    private IEnumerable<ITreeItemViewModel> ConfirmDependencyItems(KeyValuePair<ITreeItemViewModel, SolveLix.ViewModels.TreeView.ViewModelManager.IDependenciesItem>[] items)
    {
        foreach (var item in items.OrderBy(i => i.Key.TypeName).ThenBy(i => i.Key.DisplayName))
        {
            var caption = string.Format(Resources.DeleteItemCaption, item.Key.TypeName.ToTitle());
            // Each reference is resolved through the solution map to show its display name and
            // type under the item being removed.
            var body = string.Format(Resources.DeleteDependencyItemMessage, item.Key.DisplayName, item.Key.TypeName.ToLower(),
                string.Join(System.Environment.NewLine, item.Value.References.Select(r => _solutionMapViewModel.Resolve(r.Reference)!).Select(r => "'" + r.DisplayName + "' " + r.TypeName.ToLower())));

            if (_windowsService.ShowConfirm(body, caption))
            {
                yield return item.Key;
            }
        }
    }
}
