/*
 * Gives AI menu entries readable module and section names for a tree item, falling back to fixed
 * text when no name can be found. Module lookup reuses TreeAiEntityTargets.ResolveModule.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;
using SolveLix.ViewModels.TreeView.Folders;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

/// <summary>Module and tree-section labels for module-scoped AI menu entries.</summary>
public static class TreeAiSectionScope
{
    public static ModuleViewModel ResolveModule(ITreeItemViewModel item)
        => TreeAiEntityTargets.ResolveModule(item);

    /// <summary>
    /// Prefers Properties.Name, falls back to DisplayName when that name is blank, and gives "open
    /// module" when there is no module or no DisplayName.
    /// </summary>
    public static string GetModuleName(ITreeItemViewModel item)
    {
        var module = ResolveModule(item);
        if (module == null)
            return "open module";

        var name = module.Properties?.Name;
        if (string.IsNullOrWhiteSpace(name))
            return module.DisplayName ?? "open module";

        return name;
    }

    /// <summary>
    /// Uses the item itself when it is a TypeFolderViewModel, then the nearest such parent, then
    /// the item's own DisplayName, with "section" as the last fallback.
    /// </summary>
    public static string GetSectionName(ITreeItemViewModel item)
    {
        if (item is TypeFolderViewModel section)
            return section.Properties?.Name ?? section.DisplayName ?? "section";

        if (item?.GetParent<TypeFolderViewModel>(true) is { } parent)
            return parent.Properties?.Name ?? parent.DisplayName ?? "section";

        return item?.DisplayName ?? "section";
    }
}
