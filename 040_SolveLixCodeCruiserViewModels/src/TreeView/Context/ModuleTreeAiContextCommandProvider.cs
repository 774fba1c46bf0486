/*
 * Supplies AI context-menu commands for module nodes, and CanProvide accepts only ModuleViewModel
 * items. GetCommandItems yields three items in order: the base class's module Generate submenu,
 * its Reconstruct submenu, and then a single top-level repair action.
 */
namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

using System.Collections.Generic;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.Services.Contracts.Commands;

public class ModuleTreeAiContextCommandProvider(IAiChatPromptLauncher promptLauncher, ICommandFactory commandFactory)
    : TreeAiActionCommandProviderBase(promptLauncher, commandFactory)
{
    public override bool CanProvide(ITreeItemViewModel? item)
    {
        return item is ModuleViewModel;
    }

    protected override IEnumerable<TreeContextCommandItem> GetCommandItems(TreeContextMenuRequest request)
    {
        var item = request.SelectedItem;
        yield return BuildModuleGenerateSubMenu(item);
        yield return BuildModuleReconstructSubMenu(item);
        // The repair action stays outside both submenus and pairs the "module" key with
        // RepairTools. Its prompt has no {EntityName} placeholder.
        yield return CreatePromptAction(
            "Repair project artifacts",
            TreeAiActionKind.Repair,
            "module",
            "Repair broken project artifacts in the open module (wizards, screens, queries, orphan folders, action Id links).",
            TreeAiPromptCatalog.RepairTools,
            item);
    }
}
