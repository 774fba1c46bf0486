/*
 * Builds AI context-menu entries that each target one domain entity of a module. ResolveModule
 * finds the module that owns a tree item. GetNonSystemEntities lists that module's non-system
 * entities, sorted by name. BuildByEntitySubMenu turns each entity into a TreeAiAction, hands it
 * to a factory the caller supplies, and returns either a submenu or a disabled placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

/// <summary>Helpers for entity-specific AI menu entries.</summary>
public static class TreeAiEntityTargets
{
    /// <summary>
    /// Returns the item itself when it is a module, otherwise the module that GetParent finds above
    /// it; a null item gives null through the null-conditional call.
    /// </summary>
    public static ModuleViewModel ResolveModule(ITreeItemViewModel item)
    {
        if (item is ModuleViewModel module)
            return module;
        return item?.GetParent<ModuleViewModel>(true);
    }

    /// <summary>Non-system domain entities for the open module (for cc_ensure_missing_entity_artifacts entityNames).</summary>
    public static IReadOnlyList<DataObjectViewModel> GetNonSystemEntities(ITreeItemViewModel context)
    {
        var module = ResolveModule(context);
        if (module == null)
            return Array.Empty<DataObjectViewModel>();

        // Drops nulls and system entities. The sort key falls back from Properties.Name to
        // DisplayName and ignores case, so "order" and "Order" sort as equal.
        return module.GetDatabaseDataObjects()
            .Where(e => e != null && !e.IsSystem)
            .OrderBy(e => e.Properties?.Name ?? e.DisplayName, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    public static TreeContextCommandItem BuildByEntitySubMenu(
        string header,
        TreeAiActionKind kind,
        string scopePrefix,
        string promptTemplate,
        IReadOnlyList<string> preferredTools,
        ITreeItemViewModel context,
        Func<TreeAiAction, ITreeItemViewModel, string, TreeContextCommandItem> createAction)
    {
        var entities = GetNonSystemEntities(context);
        var items = new List<TreeContextCommandItem>();

        foreach (var entity in entities)
        {
            // The menu name tries Model.Name first, which the sort key does not, so an entry can
            // be shown under a different name from the one it was sorted by. Entities whose name
            // is blank are skipped.
            var name = entity.Model?.Name
                       ?? entity.Properties?.Name
                       ?? entity.DisplayName;
            if (string.IsNullOrWhiteSpace(name))
                continue;

            // Scope joins the prefix and the name with a hyphen: prefix "rec" and entity "Order"
            // give "rec-Order".
            var action = new TreeAiAction
            {
                Kind = kind,
                Scope = scopePrefix + "-" + name,
                MenuHeader = name,
                PromptTemplate = promptTemplate,
                PreferredTools = preferredTools
            };

            items.Add(createAction(action, context, name));
        }

        // When no entity has a usable name, the header still appears, as a disabled action with no
        // command, rather than as an empty submenu.
        if (items.Count == 0)
        {
            var disabled = TreeContextCommandItem.Action(
                header,
                null,
                null,
                TreeContextMenuIcons.ByEntity);
            disabled.IsEnabled = false;
            return disabled;
        }

        return TreeContextCommandItem.SubMenu(header, items, TreeContextMenuIcons.ByEntity);
    }
}
