using System;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Workflows
{
    public static class WorkflowGraphNormalizer
    {
        /// <summary>
        /// Legacy agent steps become agent-assigned human tasks, and transitions whose ends name
        /// no step are dropped.
        /// </summary>
        public static void Normalize(WorkflowDefinition definition)
        {
            foreach (var step in definition.Steps)
                step.NormalizeLegacyAgentType();

            var ids = definition.Steps.Select(s => s.Id).ToHashSet(StringComparer.Ordinal);
            definition.Transitions.RemoveAll(t => !ids.Contains(t.From) || !ids.Contains(t.To));
        }
    }
}
