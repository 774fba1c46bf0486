/*
 * Captures, from one Module, which named items exist: entities, their plain fields, enums and
 * their members, relations, queries, wizards, screens, workflows and agents. Each kind is stored
 * as its own set of case-insensitive keys. Workflows and agents also get a fingerprint string from
 * McpMutationPreviewBuilder, keyed by name. Capture is the only code that fills a snapshot,
 * walking the module once per kind of item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Agents;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Workflows;

namespace SolveLix.CodeCruiser.Mcp.Authoring
{
    internal sealed class McpMutationBaselineSnapshot
    {
        /// <summary>
        /// Every set and dictionary ignores case, so "Order" and "ORDER" count as one entry.
        /// </summary>
        public HashSet<string> EntityNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Keys are "Entity.Field", for example "Order.Total".
        /// </summary>
        public HashSet<string> FieldKeys { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> EnumNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> EnumMemberKeys { get; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Keys are "Parent-&gt;Child:Field", for example "Customer-&gt;Order:CustomerId".
        /// </summary>
        public HashSet<string> RelationKeys { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> QueryNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> WizardNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> ScreenNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> WorkflowNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> AgentNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps an agent name to its fingerprint string.
        /// </summary>
        public Dictionary<string, string> AgentFingerprints { get; } = new(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> WorkflowFingerprints { get; } = new(StringComparer.OrdinalIgnoreCase);

        public static McpMutationBaselineSnapshot Capture(Module module)
        {
            var snapshot = new McpMutationBaselineSnapshot();

            foreach (var dataObject in module.DataObjects)
            {
                if (!string.IsNullOrWhiteSpace(dataObject.Name))
                {
                    snapshot.EntityNames.Add(dataObject.Name);
                }

                // The key uses dataObject.Name even when that name is blank, so a field Total on
                // an unnamed entity gives ".Total".
                foreach (var field in dataObject.GetPlainProperties())
                {
                    if (!string.IsNullOrWhiteSpace(field.Name))
                    {
                        snapshot.FieldKeys.Add($"{dataObject.Name}.{field.Name}");
                    }
                }

                foreach (var relation in dataObject.Relations)
                {
                    // Only the first relation field names the key, and a missing field or child
                    // field leaves this null.
                    var fieldName = relation.Fields.FirstOrDefault()?.ChildField?.Name;
                    // This has no blank check: a null parent or field name becomes an empty
                    // segment, as in "->Order:".
                    snapshot.RelationKeys.Add($"{relation.ParentEntity?.Name}->{dataObject.Name}:{fieldName}");
                }
            }

            foreach (var enumType in module.Enums)
            {
                if (!string.IsNullOrWhiteSpace(enumType.Name))
                {
                    snapshot.EnumNames.Add(enumType.Name);
                }

                foreach (var value in enumType.Values)
                {
                    if (!string.IsNullOrWhiteSpace(value.Name))
                    {
                        snapshot.EnumMemberKeys.Add($"{enumType.Name}.{value.Name}");
                    }
                }
            }

            foreach (var query in module.DataQueries)
            {
                if (!string.IsNullOrWhiteSpace(query.Name))
                {
                    snapshot.QueryNames.Add(query.Name);
                }
            }

            foreach (var wizard in module.Wizards)
            {
                if (!string.IsNullOrWhiteSpace(wizard.Name))
                {
                    snapshot.WizardNames.Add(wizard.Name);
                }
            }

            // Screens are read from inside their groups, and the groups themselves are not
            // recorded.
            foreach (var group in module.ScreenGroups)
            {
                foreach (var screen in group.Screens)
                {
                    if (!string.IsNullOrWhiteSpace(screen.Name))
                    {
                        snapshot.ScreenNames.Add(screen.Name);
                    }
                }
            }

            foreach (var workflow in module.Workflows)
            {
                if (!string.IsNullOrWhiteSpace(workflow.Name))
                {
                    snapshot.WorkflowNames.Add(workflow.Name);
                    // Assigning through the indexer rather than calling Add keeps duplicate names
                    // from throwing. When two workflows share a name, ignoring case, the last
                    // one's fingerprint is kept.
                    snapshot.WorkflowFingerprints[workflow.Name] = McpMutationPreviewBuilder.FingerprintWorkflow(workflow);
                }
            }

            foreach (var agent in module.Agents)
            {
                if (!string.IsNullOrWhiteSpace(agent.Name))
                {
                    snapshot.AgentNames.Add(agent.Name);
                    // As with workflows, a later agent with the same name replaces the earlier
                    // fingerprint.
                    snapshot.AgentFingerprints[agent.Name] = McpMutationPreviewBuilder.FingerprintAgent(agent);
                }
            }

            return snapshot;
        }
    }
}
