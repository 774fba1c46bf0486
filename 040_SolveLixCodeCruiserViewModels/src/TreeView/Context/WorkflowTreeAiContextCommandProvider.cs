/*
 * Builds AI context-menu entries for workflows. A selected workflow definition gets a
 * "Reconstruct" submenu holding a full reconstruction action and a "Bind Agent" action, while any
 * other item gets the base class's processes-section submenus keyed "workflows". ResolveEntityName
 * gives the workflow model's name for workflow definitions and defers to the base otherwise.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

public class WorkflowTreeAiContextCommandProvider : TreeAiActionCommandProviderBase
{
    public WorkflowTreeAiContextCommandProvider(
        IAiChatPromptLauncher promptLauncher,
        ICommandFactory commandFactory)
        : base(promptLauncher, commandFactory)
    {
    }

    /// <summary>
    /// Returns false for every item regardless of type, so this override never reports an item as
    /// supported.
    /// </summary>
    public override bool CanProvide(ITreeItemViewModel item)
    {
        return false;
    }

    protected override IEnumerable<TreeContextCommandItem> GetCommandItems(
        TreeContextMenuRequest request)
    {
        var item = request.SelectedItem;

        if (item is WorkflowDefinitionViewModel)
        {
            // The two actions differ in kind: the first is a Reconstruct action using the
            // catalog's workflow tools, and the second is a Bind action with an inline list of
            // four tools for listing agents, describing the workflow and updating steps.
            yield return TreeContextCommandItem.SubMenu(
                "Reconstruct",
                new[]
                {
                    CreatePromptAction(
                        "Workflow",
                        TreeAiActionKind.Reconstruct,
                        "workflow",
                        "Reconstruct Process {Name}: ensure exactly one Start, connect start to the first business step, complete transitions, and configure human_task/status_change/api_action steps. Never add a second Start for Draft/Review states.",
                        TreeAiPromptCatalog.WorkflowTools,
                        item),
                    CreatePromptAction(
                        "Bind Agent",
                        TreeAiActionKind.Bind,
                        "workflow-agent",
                        "Bind an appropriate Digital Worker to human_task steps in Process {Name} using existing agents. Use cc_list_agents then cc_bind_step_agent.",
                        new[]
                        {
                            "cc_list_agents",
                            "cc_describe_workflow",
                            "cc_bind_step_agent",
                            "cc_update_workflow_step",
                        },
                        item),
                },
                TreeContextMenuIcons.Reconstruct);
            // Ends enumeration so a workflow definition receives only its own submenu.
            yield break;
        }

        // The section submenus use the "workflows" key even though their builders are named for
        // processes.
        yield return BuildProcessesSectionGenerateSubMenu(item, "workflows");
        yield return BuildProcessesSectionReconstructSubMenu(item, "workflows");
    }

    protected override string ResolveEntityName(ITreeItemViewModel item)
    {
        return item is WorkflowDefinitionViewModel workflow
            ? workflow.Model.Name
            : base.ResolveEntityName(item);
    }
}
