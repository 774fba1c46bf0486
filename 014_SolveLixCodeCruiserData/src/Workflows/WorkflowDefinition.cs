/*
 * Holds a workflow's settings and its lists of steps and transitions, serialized by
 * System.Text.Json under short property names. The Steps and Transitions setters turn null into an
 * empty list, so the copy constructor and the normalizer can always iterate them. After a
 * Module-context deserialization, WorkflowGraphNormalizer.Normalize converts legacy agent steps
 * and drops transitions that point at unknown steps. Clone goes through the copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.Data;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Workflows
{
    /// <summary>
    /// Business process over one entity: steps joined by transitions.
    /// </summary>
    [Serializable]
    public sealed class WorkflowDefinition : BaseTreeItemModel, ICustomJsonSerializable<Module>
    {
        private string _displayName;
        private List<WorkflowStep> _steps = new List<WorkflowStep>();
        private List<WorkflowTransition> _transitions = new List<WorkflowTransition>();

        [JsonConstructor]
        public WorkflowDefinition()
        {
        }

        /// <summary>
        /// Steps and transitions are cloned, so the copy never shares them with the origin.
        /// </summary>
        public WorkflowDefinition(WorkflowDefinition origin) : base(origin)
        {
            // The backing field is copied rather than DisplayName, so a copy without its own title
            // keeps following its Name.
            _displayName = origin._displayName;
            Description = origin.Description;
            EntityName = origin.EntityName;
            Status = origin.Status;
            Trigger = origin.Trigger;
            Version = origin.Version;
            _steps = origin._steps.Select(s => s.Clone()).ToList();
            _transitions = origin._transitions.Select(t => t.Clone()).ToList();
        }

        [JsonPropertyName("title")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string DisplayName
        {
            // With no title of its own, the getter returns Name, for example "Approval".
            // Serialization therefore writes that name as "title", and reading the file back
            // stores it as the definition's own title.
            get => string.IsNullOrEmpty(_displayName) ? Name : _displayName;
            set => _displayName = value;
        }

        [JsonPropertyName("description")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Description { get; set; }

        [JsonPropertyName("entity")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string EntityName { get; set; }

        [JsonPropertyName("status")]
        public WorkflowDefinitionStatus Status { get; set; }

        [JsonPropertyName("trigger")]
        public WorkflowTriggerType Trigger { get; set; }

        /// <summary>
        /// New definitions start at 1, and JSON without "version" keeps that value.
        /// </summary>
        [JsonPropertyName("version")]
        public int Version { get; set; } = 1;

        [JsonPropertyName("steps")]
        public List<WorkflowStep> Steps
        {
            get => _steps;
            // A JSON "steps": null becomes an empty list rather than a null reference.
            set => _steps = value ?? new List<WorkflowStep>();
        }

        [JsonPropertyName("transitions")]
        public List<WorkflowTransition> Transitions
        {
            get => _transitions;
            set => _transitions = value ?? new List<WorkflowTransition>();
        }

        public WorkflowDefinition Clone() => new WorkflowDefinition(this);

        void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
        {
        }

        void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, System.Text.Json.JsonSerializerOptions options)
        {
            // Runs on every load, so older files with Agent steps or dangling transitions are
            // corrected before use; the context and options are not needed.
            WorkflowGraphNormalizer.Normalize(this);
        }

        void ICustomJsonSerializable<Module>.CleanUp()
        {
        }
    }
}
