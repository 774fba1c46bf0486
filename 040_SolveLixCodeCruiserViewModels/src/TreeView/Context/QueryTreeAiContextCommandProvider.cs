/*
 * Supplies AI context-menu entries for data queries. A selected query gets a single "Reconstruct
 * Query" action that uses the UI repair tool set, while folders that can hold queries get the base
 * class's queries-section Generate and Reconstruct submenus. ResolveEntityName returns the query
 * model's name for queries and defers to the base otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;
using SolveLix.ViewModels.TreeView.Folders;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

public class QueryTreeAiContextCommandProvider : TreeAiActionCommandProviderBase
{
    public QueryTreeAiContextCommandProvider(
        IAiChatPromptLauncher promptLauncher,
        ICommandFactory commandFactory)
        : base(promptLauncher, commandFactory)
    {
    }

    public override bool CanProvide(ITreeItemViewModel item)
    {
        if (item is DataQueryViewModel)
            return true;

        // A type folder qualifies only when its SupportedChildren list includes the
        // DataQueryViewModel type; other folders and item kinds are declined.
        return item is TypeFolderViewModel typeFolder
            && typeFolder.SupportedChildren.Contains(typeof(DataQueryViewModel));
    }

    protected override IEnumerable<TreeContextCommandItem> GetCommandItems(
        TreeContextMenuRequest request)
    {
        var item = request.SelectedItem;

        if (item is DataQueryViewModel)
        {
            yield return CreatePromptAction(
                "Reconstruct Query",
                TreeAiActionKind.Reconstruct,
                "query",
                "Reconstruct data query {Name}: ensure fields match the related entity and repair sparse/broken query definitions.",
                TreeAiPromptCatalog.EnsureUiRepairTools,
                item);
            // Stops here so a query never also receives the section-level submenus meant for
            // folders.
            yield break;
        }

        yield return BuildQueriesSectionGenerateSubMenu(item, "queries");
        yield return BuildQueriesSectionReconstructSubMenu(item, "queries");
    }

    protected override string ResolveEntityName(ITreeItemViewModel item)
    {
        return item is DataQueryViewModel query
            ? query.Model.Name
            : base.ResolveEntityName(item);
    }
}
