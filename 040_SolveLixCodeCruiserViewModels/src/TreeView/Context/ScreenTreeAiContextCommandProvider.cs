/*
 * Supplies AI context-menu entries for screens. A selected screen gets a "Reconstruct" submenu and
 * a "Generate" submenu, each holding one prompt action. Any other accepted item, such as a screen
 * group or a folder that can hold screens or screen groups, gets the base class's screens-section
 * submenus. ResolveEntityName returns the model name only for screens, so screen groups fall back
 * to the base naming.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;
using SolveLix.ViewModels.TreeView.Folders;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

public class ScreenTreeAiContextCommandProvider : TreeAiActionCommandProviderBase
{
    public ScreenTreeAiContextCommandProvider(
        IAiChatPromptLauncher promptLauncher,
        ICommandFactory commandFactory)
        : base(promptLauncher, commandFactory)
    {
    }

    public override bool CanProvide(ITreeItemViewModel item)
    {
        // Screens and screen groups are accepted directly; the "or" pattern matches either type.
        if (item is ScreenViewModel or ScreenGroupViewModel)
            return true;

        // A folder qualifies if it can hold either screens or screen groups, so a folder accepting
        // only screen groups still gets the menu.
        return item is TypeFolderViewModel typeFolder
            && (typeFolder.SupportedChildren.Contains(typeof(ScreenViewModel))
                || typeFolder.SupportedChildren.Contains(typeof(ScreenGroupViewModel)));
    }

    protected override IEnumerable<TreeContextCommandItem> GetCommandItems(
        TreeContextMenuRequest request)
    {
        var item = request.SelectedItem;

        // Only ScreenViewModel takes this branch; a screen group passes CanProvide but falls
        // through to the section submenus below.
        if (item is ScreenViewModel)
        {
            yield return TreeContextCommandItem.SubMenu(
                "Reconstruct",
                new[]
                {
                    CreatePromptAction(
                        "Screen",
                        TreeAiActionKind.Reconstruct,
                        "screen",
                        "Reconstruct screen {Name}: inspect layout, add missing CRUD/actions/tabs, sync fields with the bound query.",
                        TreeAiPromptCatalog.ScreenTools,
                        item),
                },
                TreeContextMenuIcons.Reconstruct);

            // Unlike the Reconstruct action, this one names four tools inline instead of a catalog
            // set, covering layout description and adding child tabs and screen actions.
            yield return TreeContextCommandItem.SubMenu(
                "Generate",
                new[]
                {
                    CreatePromptAction(
                        "Missing tabs/actions",
                        TreeAiActionKind.Generate,
                        "screen-tabs",
                        "For screen {Name}, generate any missing child tabs and standard actions based on entity relations.",
                        new[]
                        {
                            "cc_describe_screen_layout",
                            "cc_add_child_grid_tab",
                            "cc_add_screen_action",
                            "cc_ensure_parent_child_tabs",
                        },
                        item),
                },
                TreeContextMenuIcons.Generate);
            yield break;
        }

        yield return BuildScreensSectionGenerateSubMenu(item, "screens");
        yield return BuildScreensSectionReconstructSubMenu(item, "screens");
    }

    protected override string ResolveEntityName(ITreeItemViewModel item)
    {
        return item is ScreenViewModel screen
            ? screen.Model.Name
            : base.ResolveEntityName(item);
    }
}
