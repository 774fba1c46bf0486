/*
 * Exports a module's workflows and agents as indented JSON text under a fixed export item name.
 * Each workflow is projected, with its steps and transitions, into anonymous objects whose lower
 * camel-case property names become the JSON keys. Enum-like values are written as strings via
 * ToString.
 */
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.Export.Data.Workflows;

public sealed class WorkflowDefinitionsExport(Module module) : NamedTextTransformExportData("WorkflowDefinitions")
{
    public Module Module { get; } = module;

    public string GetWorkflowsJson()
    {
        // Steps and transitions serialize as nested arrays in source order; a module with no
        // workflows yields "[]".
        return JsonSerializer.Serialize(Module.Workflows.Select(w => new
        {
            name = w.Name,
            displayName = w.DisplayName,
            entityName = w.EntityName,
            trigger = w.Trigger.ToString(),
            status = w.Status.ToString(),
            version = w.Version,
            steps = w.Steps.Select(s => new
            {
                id = s.Id,
                type = s.Type.ToString(),
                assigneeKind = s.AssigneeKind.ToString(),
                title = s.Title,
                actionRef = s.ActionRef,
                agentRef = s.AgentRef,
                rolePermission = s.RolePermission,
                uiScreen = s.UiScreen,
                fallbackStepId = s.FallbackStepId,
                statusField = s.StatusField,
                statusValue = s.StatusValue
            }),
            transitions = w.Transitions.Select(t => new
            {
                from = t.From,
                to = t.To,
                condition = t.Condition,
                priority = t.Priority
            })
        }), new JsonSerializerOptions { WriteIndented = true });
    }

    public string GetAgentsJson()
    {
        // Allowed and denied actions are copied to arrays before serializing. Each call serializes
        // anew with fresh options and caches nothing.
        return JsonSerializer.Serialize(Module.Agents.Select(a => new
        {
            name = a.Name,
            displayName = a.DisplayName,
            roleCode = a.RoleCode,
            autonomyLevel = a.AutonomyLevel.ToString(),
            confidenceThreshold = a.ConfidenceThreshold,
            modelProfile = a.ModelProfile,
            allowedActions = a.AllowedActions.ToArray(),
            deniedActions = a.DeniedActions.ToArray(),
            outputSchemaRef = a.OutputSchemaRef
        }), new JsonSerializerOptions { WriteIndented = true });
    }
}
