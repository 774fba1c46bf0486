/*
 * Compares a staged module with a review session's baseline and gathers what is new, or changed,
 * into a review snapshot. Entities, fields, relations, enums and enum members are matched by names
 * or composed keys. Queries, wizards and screens are matched by name alone, so only new ones
 * appear. Workflows and agents are matched by fingerprint text, so edits to existing ones appear
 * as well. Only staged items are walked, so anything removed since the baseline is never listed.
 */
using System.Text.Json;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Agents;
using SolveLix.CodeCruiser.Data.Workflows;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// What the staged module adds or changes against the baseline of the review session: the
/// review dialog lists these.
/// </summary>
internal static class McpMutationPreviewBuilder
{
    public static McpMutationReviewSnapshot Build(McpMutationBaselineSnapshot baseline, Module staged, IReadOnlyList<string> operations)
    {
        var snapshot = new McpMutationReviewSnapshot();
        // The operation names are copied in the order given.
        snapshot.Operations.AddRange(operations);

        foreach (var entity in staged.DataObjects)
        {
            // Newness is decided by name alone, so a renamed entity shows as new.
            var item = new McpEntityReviewItem
            {
                Name = entity.Name,
                DisplayName = entity.DisplayName ?? entity.Name,
                Group = entity.DomainGroup?.Name,
                IsNew = !baseline.EntityNames.Contains(entity.Name)
            };
            // Fields are matched by keys of the form "Order.Total". Only fields missing from the
            // baseline are listed, so a changed type on an existing field does not appear.
            item.Fields.AddRange(entity.GetPlainProperties()
                .Where(f => !baseline.FieldKeys.Contains($"{entity.Name}.{f.Name}"))
                .Select(f => new McpFieldReviewItem
                {
                    Name = f.Name,
                    DisplayName = f.DisplayName ?? f.Name,
                    DataType = f.SpecialDataType?.ToString() ?? string.Empty,
                    Required = f.RequiredValidationRule?.IsEnabled == true,
                    IsNew = true
                }));
            // An existing entity with no new fields is left out of the list.
            if (item.IsNew || item.Fields.Count > 0)
            {
                snapshot.Entities.Add(item);
            }

            foreach (var relation in entity.Relations)
            {
                // The key uses only the relation's first field, e.g. "Customer->Order:CustomerId";
                // a missing parent or field leaves that part empty.
                var childField = relation.Fields.FirstOrDefault()?.ChildField?.Name;
                if (!baseline.RelationKeys.Contains($"{relation.ParentEntity?.Name}->{entity.Name}:{childField}"))
                {
                    snapshot.Relations.Add(new McpRelationReviewItem
                    {
                        ParentEntity = relation.ParentEntity?.Name ?? string.Empty,
                        ChildEntity = entity.Name,
                        ChildField = childField ?? string.Empty,
                        IsNew = true
                    });
                }
            }
        }

        foreach (var enumType in staged.Enums)
        {
            var item = new McpEnumReviewItem { Name = enumType.Name, IsNew = !baseline.EnumNames.Contains(enumType.Name) };
            // Members are matched by keys such as "Status.Closed"; the value is shown as text, or
            // empty when null.
            item.Members.AddRange(enumType.Values
                .Where(v => !baseline.EnumMemberKeys.Contains($"{enumType.Name}.{v.Name}"))
                .Select(v => new McpEnumMemberReviewItem { Name = v.Name, Value = v.Value?.ToString() ?? string.Empty, IsNew = true }));
            if (item.IsNew || item.Members.Count > 0)
            {
                snapshot.Enums.Add(item);
            }
        }

        // Edits to queries already in the baseline are not detected, as only their names are
        // compared.
        foreach (var query in staged.DataQueries.Where(q => !baseline.QueryNames.Contains(q.Name)))
        {
            var item = new McpQueryReviewItem { Name = query.Name, SourceEntity = query.PrimaryEntity?.Name ?? string.Empty };
            item.Fields.AddRange(query.Properties.Select(p => p.Name));
            snapshot.Queries.Add(item);
        }

        foreach (var wizard in staged.Wizards.Where(w => !baseline.WizardNames.Contains(w.Name)))
        {
            // Entity is null when the wizard's model is not a DataObject.
            var item = new McpWizardReviewItem { Name = wizard.Name, Entity = (wizard.Model as Data.DataObjects.DataObject)?.Name };
            item.Pages.AddRange(wizard.Pages.Select(p => p.Name));
            snapshot.Wizards.Add(item);
        }

        foreach (var group in staged.ScreenGroups)
        {
            // Screen names are matched across all groups, so moving a screen to another group does
            // not list it.
            snapshot.Screens.AddRange(group.Screens
                .Where(s => !baseline.ScreenNames.Contains(s.Name))
                .Select(s => new McpScreenReviewItem { Name = s.Name, Group = group.Name }));
        }

        // A name missing from the baseline counts as new, and a differing fingerprint counts as
        // changed; a null name is looked up as "". This works only if the baseline fingerprints
        // were built by these same methods.
        snapshot.Workflows.AddRange(staged.Workflows
            .Where(w => !baseline.WorkflowFingerprints.TryGetValue(w.Name ?? string.Empty, out var before) || before != FingerprintWorkflow(w))
            .Select(w => new McpNamedReviewItem { Name = w.Name }));
        snapshot.Agents.AddRange(staged.Agents
            .Where(a => !baseline.AgentFingerprints.TryGetValue(a.Name ?? string.Empty, out var before) || before != FingerprintAgent(a))
            .Select(a => new McpNamedReviewItem { Name = a.Name }));
        return snapshot;
    }

    /// <summary>The settings, steps and transitions of a workflow, so any edit changes the text.</summary>
    public static string FingerprintWorkflow(WorkflowDefinition workflow) =>
        string.Join("|",
            workflow.DisplayName, workflow.Description, workflow.EntityName, workflow.Status, workflow.Trigger, workflow.Version,
            JsonSerializer.Serialize(workflow.Steps),
            JsonSerializer.Serialize(workflow.Transitions));

    /// <summary>
    /// Joins the agent's settings with "|" and each action list with ",", so any change to a
    /// setting or an action alters the text.
    /// </summary>
    public static string FingerprintAgent(AgentDefinition agent) =>
        string.Join("|",
            agent.DisplayName, agent.Description, agent.RoleCode, agent.Status, agent.AutonomyLevel, agent.ConfidenceThreshold,
            agent.ModelProfile, agent.MdPath, agent.OutputSchemaRef, agent.PolicyMarkdown,
            string.Join(",", agent.AllowedActions), string.Join(",", agent.DeniedActions));
}
