/*
 * Builds AI context-menu entries for agent tree items. A selected agent definition gets a
 * "Reconstruct" submenu with three prompt actions, and any other selected item gets the base
 * class's agents-section Generate and Reconstruct submenus. Each prompt action pairs a label, an
 * action kind, a key, a prompt template with a {Name} placeholder and the tool names the prompt
 * may use. ResolveEntityName gives the agent model's name for agent definitions and defers to the
 * base for anything else.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

public class AgentTreeAiContextCommandProvider : TreeAiActionCommandProviderBase
{
    public AgentTreeAiContextCommandProvider(
        IAiChatPromptLauncher promptLauncher,
        ICommandFactory commandFactory)
        : base(promptLauncher, commandFactory)
    {
    }

    /// <summary>
    /// Returns false for every item, whatever its type, so this override never reports an item as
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

        // An agent definition ends enumeration after its own submenu, so the section-level
        // submenus below are produced only for non-agent items.
        if (item is AgentDefinitionViewModel)
        {
            yield return TreeContextCommandItem.SubMenu(
                "Reconstruct",
                new[]
                {
                    CreatePromptAction(
                        "Policy",
                        TreeAiActionKind.Reconstruct,
                        "agent-policy",
                        "Reconstruct policy markdown for Digital Worker {Name} using headings # Agent, ## Role, ## Task, ## Rules, ## Fallback customized for this agent.",
                        new[] { "cc_describe_agent", "cc_update_agent_policy" },
                        item),
                    CreatePromptAction(
                        "Allowlist",
                        TreeAiActionKind.Reconstruct,
                        "agent-allowlist",
                        "Rebuild the allowlist for Digital Worker {Name} with concrete action codes from cc_list_actions_catalog (never '*' alone).",
                        new[] { "cc_list_actions_catalog", "cc_describe_agent", "cc_set_agent_allowlist" },
                        item),
                    CreatePromptAction(
                        "Agent",
                        TreeAiActionKind.Reconstruct,
                        "agent",
                        "Fully reconstruct Digital Worker {Name}: parameters (autonomy A0–A3, threshold), structured policy MD, and concrete allowlist.",
                        TreeAiPromptCatalog.AgentTools,
                        item),
                },
                TreeContextMenuIcons.Reconstruct);
            yield break;
        }

        // Both section submenus share the "agents" key, and Generate is yielded before
        // Reconstruct, which sets their order in the menu.
        yield return BuildAgentsSectionGenerateSubMenu(item, "agents");
        yield return BuildAgentsSectionReconstructSubMenu(item, "agents");
    }

    protected override string ResolveEntityName(ITreeItemViewModel item)
    {
        // The pattern match binds the model only for agent definitions; other items, including
        // folders, fall back to the base naming.
        return item is AgentDefinitionViewModel agent
            ? agent.Model.Name
            : base.ResolveEntityName(item);
    }
}
