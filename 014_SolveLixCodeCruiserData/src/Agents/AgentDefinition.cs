/*
 * Defines an agent as a tree item that maps to JSON through System.Text.Json attributes, with
 * defaults for autonomy, confidence threshold and model profile. DisplayName and MdPath fall back
 * to values derived from Name. Because the serializer reads these getters, the derived values end
 * up in the JSON output. Allowed and denied actions live in plain backing lists, which reach JSON
 * only when non-empty and reach callers through lazily created AdvList views. Static helpers build
 * a skeleton agent and make sure its Markdown policy has Role, Task, Rules and Fallback sections.
 */
using System;
using System.Collections.Generic;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Workflows;

namespace SolveLix.CodeCruiser.Data.Agents
{
    /// <summary>
    /// AI worker definition.
    /// </summary>
    [Serializable]
    public sealed class AgentDefinition : BaseTreeItemModel, ICustomJsonSerializable<Module>
    {
        /// <summary>
        /// Each new instance gets a fresh identifier. If the JSON lacks "guid", the identifier
        /// generated here is kept after deserialization.
        /// </summary>
        private Guid _guid = Guid.NewGuid();
        private string _displayName;
        private string _description;
        private string _roleCode;
        private AgentDefinitionStatus _status;
        /// <summary>
        /// These defaults apply when JSON omits the values; CreateSkeleton sets the same ones
        /// explicitly.
        /// </summary>
        private AgentAutonomyLevel _autonomyLevel = AgentAutonomyLevel.A1;
        private double _confidenceThreshold = 0.8;
        private string _modelProfile = "default";
        private string _mdPath;
        private string _outputSchemaRef;
        /// <summary>
        /// The backing lists hold the stored data. They are readonly, so setters and the copy
        /// constructor change their contents, never the list instances.
        /// </summary>
        private readonly List<string> _allowedActions = new List<string>();
        private readonly List<string> _deniedActions = new List<string>();
        private string _policyMarkdown;

        /// <summary>
        /// Skipped by binary serialization; the AllowedActions and DeniedActions getters rebuild
        /// these on demand.
        /// </summary>
        [NonSerialized]
        private AdvList<string> _allowedActionsList;
        [NonSerialized]
        private AdvList<string> _deniedActionsList;

        /// <summary>
        /// Guid.Empty is the default Guid, so an empty identifier is left out of the JSON.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("guid")]
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingDefault)]
        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>Human-readable name; falls back to Name when not set.</summary>
        [System.Text.Json.Serialization.JsonPropertyName("title")]
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
        public string DisplayName
        {
            get
            {
                // Because the serializer reads this getter, an unset display name is written as
                // "title" with the Name value. It is omitted only when Name is also null.
                return string.IsNullOrEmpty(_displayName) ? Name : _displayName;
            }
            set { _displayName = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("description")]
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("roleCode")]
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
        public string RoleCode
        {
            get { return _roleCode; }
            set { _roleCode = value; }
        }

        /// <summary>
        /// Status and AutonomyLevel have no ignore condition, so they are always written, even at
        /// their default values.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("status")]
        public AgentDefinitionStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("autonomyLevel")]
        public AgentAutonomyLevel AutonomyLevel
        {
            get { return _autonomyLevel; }
            set { _autonomyLevel = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("confidenceThreshold")]
        public double ConfidenceThreshold
        {
            get { return _confidenceThreshold; }
            set { _confidenceThreshold = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("modelProfile")]
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
        public string ModelProfile
        {
            get { return _modelProfile; }
            set { _modelProfile = value; }
        }

        /// <summary>Reference to companion Markdown policy file (e.g. ServiceBot.agent.md).</summary>
        [System.Text.Json.Serialization.JsonPropertyName("mdPath")]
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
        public string MdPath
        {
            // As with DisplayName, a derived path is serialized. After a round trip it becomes a
            // stored value that no longer follows changes to Name.
            get
            {
                // An explicit path wins; otherwise the path is derived from Name. The stored value
                // is returned only when both are null or empty.
                if (!string.IsNullOrEmpty(_mdPath))
                    return _mdPath;
                if (!string.IsNullOrEmpty(Name))
                    return WorkflowSchema.AgentMdFileName(Name);
                return _mdPath;
            }
            set { _mdPath = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("outputSchemaRef")]
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
        public string OutputSchemaRef
        {
            get { return _outputSchemaRef; }
            set { _outputSchemaRef = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("allowedActions")]
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
        public List<string> AllowedActionsForSerialization
        {
            // Returning null for an empty list lets WhenWritingNull drop the property, so empty
            // lists never appear in JSON.
            get { return _allowedActions.Count == 0 ? null : _allowedActions; }
            set
            {
                // The setter copies into the existing list rather than replacing it. A null from
                // JSON leaves the list empty.
                _allowedActions.Clear();
                if (value != null)
                    _allowedActions.AddRange(value);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("deniedActions")]
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
        public List<string> DeniedActionsForSerialization
        {
            get { return _deniedActions.Count == 0 ? null : _deniedActions; }
            set
            {
                _deniedActions.Clear();
                if (value != null)
                    _deniedActions.AddRange(value);
            }
        }

        /// <summary>
        /// Kept out of JSON entirely, so a deserialized agent has no policy text until it is
        /// assigned.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string PolicyMarkdown
        {
            get { return _policyMarkdown; }
            set { _policyMarkdown = value; }
        }

        [System.Text.Json.Serialization.JsonIgnore]
        public AdvList<string> AllowedActions
        {
            // Built from the backing list on first access and cached in the non-serialized field,
            // so each list gets at most one view per object.
            get { return _allowedActionsList ?? (_allowedActionsList = new AdvList<string>(_allowedActions)); }
        }

        [System.Text.Json.Serialization.JsonIgnore]
        public AdvList<string> DeniedActions
        {
            get { return _deniedActionsList ?? (_deniedActionsList = new AdvList<string>(_deniedActions)); }
        }

        /// <summary>
        /// Used by System.Text.Json; the field initializers supply all defaults.
        /// </summary>
        [System.Text.Json.Serialization.JsonConstructor]
        public AgentDefinition()
        {
        }

        /// <summary>
        /// Copies every stored value but generates a new Guid, so the copy has its own identity.
        /// The action lists are copied element by element into the copy's own lists. The AdvList
        /// views are not copied; the copy rebuilds them lazily.
        /// </summary>
        public AgentDefinition(AgentDefinition origin)
            : base(origin)
        {
            _guid = Guid.NewGuid();
            // The raw _displayName and _mdPath fields are copied, so unset values keep falling
            // back to the copy's own Name.
            _displayName = origin._displayName;
            _description = origin._description;
            _roleCode = origin._roleCode;
            _status = origin._status;
            _autonomyLevel = origin._autonomyLevel;
            _confidenceThreshold = origin._confidenceThreshold;
            _modelProfile = origin._modelProfile;
            _mdPath = origin._mdPath;
            _outputSchemaRef = origin._outputSchemaRef;
            _policyMarkdown = origin._policyMarkdown;
            _allowedActions.AddRange(origin._allowedActions);
            _deniedActions.AddRange(origin._deniedActions);
        }

        public AgentDefinition Clone()
        {
            return new AgentDefinition(this);
        }

        /// <summary>
        /// Builds a Draft agent with default settings. MdPath is stored explicitly here, so it
        /// stays fixed if the agent is renamed later. A null roleCode becomes "DigitalWorker".
        /// </summary>
        public static AgentDefinition CreateSkeleton(string name, string roleCode = null)
        {
            return new AgentDefinition
            {
                Name = name,
                DisplayName = name,
                RoleCode = roleCode ?? "DigitalWorker",
                Status = AgentDefinitionStatus.Draft,
                AutonomyLevel = AgentAutonomyLevel.A1,
                ConfidenceThreshold = 0.8,
                ModelProfile = "default",
                MdPath = WorkflowSchema.AgentMdFileName(name),
                PolicyMarkdown = DefaultPolicyMarkdown(name)
            };
        }

        /// <summary>
        /// Template with CRLF line endings. Its four section headings are exactly the ones
        /// HasRequiredPolicySections looks for, so the default always passes that check.
        /// </summary>
        public static string DefaultPolicyMarkdown(string name)
        {
            return
                "# Agent: " + name + "\r\n\r\n" +
                "## Role\r\n" +
                "You are a digital worker assisting with a business process step.\r\n\r\n" +
                "## Task\r\n" +
                "Analyze the provided context and return JSON matching expected_output_schema.\r\n\r\n" +
                "## Rules\r\n" +
                "- Do not invent missing fields; use null + warning.\r\n" +
                "- If confidence is below threshold, set needsHumanReview = true.\r\n" +
                "- Recommend only actions from allowed_actions.\r\n\r\n" +
                "## Fallback\r\n" +
                "On ambiguity, request human review; do not execute high-risk actions.";
        }

        /// <summary>
        /// Ensures policy contains required sections; wraps custom text when older files lack headings.
        /// Newlines stored as literal "\n" in JSON are normalized.
        /// </summary>
        public static string EnsureStructuredPolicy(string name, string policyMarkdown)
        {
            // A blank or whitespace-only name becomes "Agent", so the title line is never empty.
            var agentName = string.IsNullOrWhiteSpace(name) ? "Agent" : name.Trim();

            if (string.IsNullOrWhiteSpace(policyMarkdown))
                return DefaultPolicyMarkdown(agentName);

            // Turns two-character backslash-n sequences into real newlines, then trims, before the
            // headings are checked.
            var normalized = policyMarkdown.Replace("\\n", "\n").Trim();
            // Headings may appear anywhere and in any order. Text that has all four is returned
            // unchanged apart from a possible title line.
            if (HasRequiredPolicySections(normalized))
            {
                // A title is added only when the text does not start with '#'. Text starting with
                // "## Role" is therefore returned without a "# Agent:" line.
                if (!normalized.StartsWith("#", StringComparison.Ordinal))
                    normalized = "# Agent: " + agentName + "\n\n" + normalized;
                return normalized;
            }

            // Text missing any heading is treated as role guidance. For example, "Handles refunds"
            // becomes the body of the Role section, followed by generated Task, Rules and Fallback
            // sections.
            return
                "# Agent: " + agentName + "\r\n\r\n" +
                "## Role\r\n" +
                normalized + "\r\n\r\n" +
                "## Task\r\n" +
                "Analyze the provided context and return JSON matching expected_output_schema for this agent's domain.\r\n\r\n" +
                "## Rules\r\n" +
                "- Do not invent missing fields; use null + warning.\r\n" +
                "- If confidence is below threshold, set needsHumanReview = true.\r\n" +
                "- Recommend only actions from allowed_actions.\r\n" +
                "- Stay within the role guidance above; do not perform destructive actions without confirmation.\r\n\r\n" +
                "## Fallback\r\n" +
                "On ambiguity, request human review; do not execute high-risk actions.";
        }

        /// <summary>
        /// Case-insensitive substring checks; all four headings must be present.
        /// </summary>
        private static bool HasRequiredPolicySections(string text)
        {
            return text.AsSpan().Contains("## Role".AsSpan(), StringComparison.OrdinalIgnoreCase) &&
                   text.AsSpan().Contains("## Task".AsSpan(), StringComparison.OrdinalIgnoreCase) &&
                   text.AsSpan().Contains("## Rules".AsSpan(), StringComparison.OrdinalIgnoreCase) &&
                   text.AsSpan().Contains("## Fallback".AsSpan(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The serialization hooks are implemented explicitly and do nothing for this type.
        /// </summary>
        void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
        {
        }

        void ICustomJsonSerializable<Module>.AfterJsonDeserialization(
            Module context,
            System.Text.Json.JsonSerializerOptions options)
        {
        }

        void ICustomJsonSerializable<Module>.CleanUp()
        {
        }
    }
}
