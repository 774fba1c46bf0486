using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data
{
    /// <summary>
    /// Global switches for experimental / unfinished Designer MCP agent tooling.
    /// </summary>
    public static class DesignerPreviewFeatures
    {
        /// <summary>
        /// When <c>false</c>: workflow catalog and digital
        /// worker (agent) command tools are hidden.
        /// </summary>
        public const bool WorkflowsAndDigitalWorkers = false;

        /// <summary>
        /// Tool names hidden while <see cref="WorkflowsAndDigitalWorkers"/> is <c>false</c>.
        /// </summary>
        private static readonly HashSet<string> HiddenWorkflowAgentTools = new HashSet<string>(
            System.StringComparer.OrdinalIgnoreCase)
        {
            "cc_list_workflows",
            "cc_describe_workflow",
            "cc_create_workflow",
            "cc_update_workflow",
            "cc_add_workflow_step",
            "cc_update_workflow_step",
            "cc_remove_workflow_step",
            "cc_add_workflow_transition",
            "cc_update_workflow_transition",
            "cc_remove_workflow_transition",
            "cc_bind_step_action",
            "cc_bind_step_agent",
            "cc_validate_workflow",
            "cc_list_agents",
            "cc_describe_agent",
            "cc_create_agent",
            "cc_update_agent",
            "cc_update_agent_policy",
            "cc_set_agent_allowlist",
            "cc_remove_agent"
        };

        /// <summary>
        /// True when the MCP tool should be omitted from <c>tools/list</c> and catalogs.
        /// </summary>
        public static bool IsMcpToolHidden(string toolName)
        {
            // Lookup ignores case, so "CC_LIST_WORKFLOWS" counts as hidden. Any name not in the
            // set is never reported hidden, whatever the prefix. Adding a workflow or agent tool
            // means adding its name here for it to be hidden.
            return HiddenWorkflowAgentTools.Contains(toolName);
        }
    }
}
