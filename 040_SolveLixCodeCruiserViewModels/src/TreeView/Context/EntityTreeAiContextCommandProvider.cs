/*
 * Supplies AI context-menu commands for entity (data object) nodes and for type folders that hold
 * them. CanProvide decides which tree items this provider serves. GetCommandItems then yields one
 * of two sets. For a folder, it yields the base class's entity section submenus. For a single
 * entity, it yields a Generate and a Reconstruct submenu, each holding four prompt actions. The
 * prompt templates carry an {EntityName} placeholder, and ResolveEntityName returns the data
 * object's model name for such items.
 */
namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;
using SolveLix.ViewModels.TreeView.Folders;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.Services.Contracts.Commands;

public class EntityTreeAiContextCommandProvider(IAiChatPromptLauncher promptLauncher, ICommandFactory commandFactory)
    : TreeAiActionCommandProviderBase(promptLauncher, commandFactory)
{
    /// <summary>
    /// Accepts a data object node, or a type folder whose supported children include
    /// DataObjectViewModel. A null item fails both checks and returns false.
    /// </summary>
    public override bool CanProvide(ITreeItemViewModel? item)
    {
        return item is DataObjectViewModel || IsFolderFor(item, typeof(DataObjectViewModel));
    }

    /// <summary>
    /// This is an iterator, so the action lists are only built when the caller enumerates the
    /// result.
    /// </summary>
    protected override IEnumerable<TreeContextCommandItem> GetCommandItems(TreeContextMenuRequest request)
    {
        var item = request.SelectedItem;
        // A folder selection gets just the two section submenus labelled "entities". The yield
        // break keeps the per-entity submenus below from being added as well.
        if (item is TypeFolderViewModel)
        {
            yield return BuildEntitiesSectionGenerateSubMenu(item, "entities");
            yield return BuildEntitiesSectionReconstructSubMenu(item, "entities");
            yield break;
        }

        // All four Generate actions use EnsureUiTools. Each action key ("entity-ui",
        // "entity-query", "entity-wizard", "entity-screen") is reused by the matching Reconstruct
        // action, and TreeAiActionKind tells the two apart.
        var generate = new List<TreeContextCommandItem>
        {
            CreatePromptAction(
                "UI (query + wizard + screen)",
                TreeAiActionKind.Generate,
                "entity-ui",
                "Generate missing query, wizard, and screen for entity {EntityName} only. Pass entityNames=['{EntityName}'] to cc_ensure_missing_entity_artifacts. Do not create Processes or Digital Workers.",
                TreeAiPromptCatalog.EnsureUiTools,
                item),
            CreatePromptAction(
                "Queries",
                TreeAiActionKind.Generate,
                "entity-query",
                "Generate a missing data query for entity {EntityName} only (no wizard/screen). Pass entityNames=['{EntityName}'] and limit to query artifacts.",
                TreeAiPromptCatalog.EnsureUiTools,
                item),
            CreatePromptAction(
                "Wizards",
                TreeAiActionKind.Generate,
                "entity-wizard",
                "Generate a missing wizard for entity {EntityName} only (no query/screen). Pass entityNames=['{EntityName}'] and limit to wizard artifacts.",
                TreeAiPromptCatalog.EnsureUiTools,
                item),
            CreatePromptAction(
                "Screens",
                TreeAiActionKind.Generate,
                "entity-screen",
                "Generate a missing screen for entity {EntityName} only (no query/wizard). Pass entityNames=['{EntityName}'] and limit to screen artifacts.",
                TreeAiPromptCatalog.EnsureUiTools,
                item)
        };

        // Reconstruct uses the repair tool set, except for Screens, which uses ScreenTools. Only
        // the UI template repeats the entityNames argument and the ban on Processes and Digital
        // Workers.
        var reconstruct = new List<TreeContextCommandItem>
        {
            CreatePromptAction(
                "UI (query + wizard + screen)",
                TreeAiActionKind.Reconstruct,
                "entity-ui",
                "Reconstruct UI for entity {EntityName}: ensure query/wizard/screen and fix layout/actions if incomplete. Pass entityNames=['{EntityName}']. Do not create or reconstruct Processes or Digital Workers.",
                TreeAiPromptCatalog.EnsureUiRepairTools,
                item),
            CreatePromptAction(
                "Queries",
                TreeAiActionKind.Reconstruct,
                "entity-query",
                "Reconstruct data query for entity {EntityName}: ensure fields match the entity and repair sparse/broken query definitions.",
                TreeAiPromptCatalog.EnsureUiRepairTools,
                item),
            CreatePromptAction(
                "Wizards",
                TreeAiActionKind.Reconstruct,
                "entity-wizard",
                "Reconstruct wizard for entity {EntityName}: ensure pages/controls match related entity fields; status fields use status controls where needed.",
                TreeAiPromptCatalog.EnsureUiRepairTools,
                item),
            CreatePromptAction(
                "Screens",
                TreeAiActionKind.Reconstruct,
                "entity-screen",
                "Reconstruct screen for entity {EntityName}: inspect layout, add missing CRUD/actions/tabs, sync fields with the bound query.",
                TreeAiPromptCatalog.ScreenTools,
                item)
        };

        // The submenus are yielded in a fixed order, Generate before Reconstruct, each with its
        // own icon.
        yield return TreeContextCommandItem.SubMenu(
            "Generate",
            generate,
            TreeContextMenuIcons.Generate);

        yield return TreeContextCommandItem.SubMenu(
            "Reconstruct",
            reconstruct,
            TreeContextMenuIcons.Reconstruct);
    }

    /// <summary>
    /// For a data object, the name comes directly from its model. Any other item, including type
    /// folders, falls through to the base implementation.
    /// </summary>
    protected override string? ResolveEntityName(ITreeItemViewModel? item)
    {
        if (item is DataObjectViewModel dataObject)
        {
            return dataObject.Model.Name;
        }

        return base.ResolveEntityName(item);
    }

    private static bool IsFolderFor(ITreeItemViewModel? item, Type childType)
    {
        // The pattern match rejects null and non-folder items before SupportedChildren is read.
        // Contains compares Type values, so the folder must list DataObjectViewModel itself.
        return item is TypeFolderViewModel folder && folder.SupportedChildren.Contains(childType);
    }
}
