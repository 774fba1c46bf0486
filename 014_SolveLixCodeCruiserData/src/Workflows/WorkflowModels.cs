/*
 * Holds JSON-serializable workflow data. WorkflowStep describes one step, including its type,
 * assignee kind, references to an action, agent, screen and fallback step, and a mapping of
 * inputs. WorkflowTransition links two steps by id, with a condition and a priority. Both classes
 * copy themselves through a copy constructor behind Clone. Setters turn null ids and endpoints
 * into empty strings, so those values are never null. Optional values are left out of the written
 * JSON when they are null or default.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Workflows
{
    [Serializable]
    public sealed class WorkflowStep
    {
        /// <summary>
        /// Starts as empty and the setter maps null to empty, so Id is never null.
        /// </summary>
        private string _id = string.Empty;
        private WorkflowStepType _type;
        private WorkflowAssigneeKind _assigneeKind;
        private string _title;
        private string _actionRef;
        private string _agentRef;
        private string _rolePermission;
        private string _uiScreen;
        private string _fallbackStepId;
        private string _statusField;
        private string _statusValue;
        private string _expectedOutputSchema;
        /// <summary>
        /// A null mapping stays null through Clone and is left out of the written JSON.
        /// </summary>
        private Dictionary<string, string> _inputMapping;

        [JsonConstructor]
        public WorkflowStep()
        {
        }

        public WorkflowStep(WorkflowStep origin)
        {
            _id = origin._id;
            _type = origin._type;
            _assigneeKind = origin._assigneeKind;
            _title = origin._title;
            _actionRef = origin._actionRef;
            _agentRef = origin._agentRef;
            _rolePermission = origin._rolePermission;
            _uiScreen = origin._uiScreen;
            _fallbackStepId = origin._fallbackStepId;
            _statusField = origin._statusField;
            _statusValue = origin._statusValue;
            _expectedOutputSchema = origin._expectedOutputSchema;
            if (origin._inputMapping != null)
            {
                // Builds a new dictionary with the same entries, so edits to the clone's mapping
                // do not reach the origin. The copy uses the default string comparer, not any
                // comparer the origin used.
                _inputMapping = new(origin._inputMapping);
            }
        }

        [JsonPropertyName("id")]
        public string Id
        {
            get => _id;
            set => _id = value ?? string.Empty;
        }

        [JsonPropertyName("type")]
        public WorkflowStepType Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// WhenWritingDefault leaves the kind out whenever it is the enum's zero value.
        /// </summary>
        [JsonPropertyName("assigneeKind")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public WorkflowAssigneeKind AssigneeKind
        {
            get => _assigneeKind;
            set => _assigneeKind = value;
        }

        [JsonPropertyName("title")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Title
        {
            get => _title;
            set => _title = value;
        }

        [JsonPropertyName("action")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string ActionRef
        {
            get => _actionRef;
            set => _actionRef = value;
        }

        [JsonPropertyName("agent")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string AgentRef
        {
            get => _agentRef;
            set => _agentRef = value;
        }

        [JsonPropertyName("rolePermission")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string RolePermission
        {
            get => _rolePermission;
            set => _rolePermission = value;
        }

        [JsonPropertyName("uiScreen")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string UiScreen
        {
            get => _uiScreen;
            set => _uiScreen = value;
        }

        [JsonPropertyName("fallbackStep")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string FallbackStepId
        {
            get => _fallbackStepId;
            set => _fallbackStepId = value;
        }

        [JsonPropertyName("field")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string StatusField
        {
            get => _statusField;
            set => _statusField = value;
        }

        [JsonPropertyName("value")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string StatusValue
        {
            get => _statusValue;
            set => _statusValue = value;
        }

        [JsonPropertyName("expectedOutputSchema")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string ExpectedOutputSchema
        {
            get => _expectedOutputSchema;
            set => _expectedOutputSchema = value;
        }

        [JsonPropertyName("inputMapping")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public Dictionary<string, string> InputMapping
        {
            get => _inputMapping;
            set => _inputMapping = value;
        }

        /// <summary>
        /// Treats a legacy Agent step and a HumanTask assigned to an agent the same, so the result
        /// is unchanged by NormalizeLegacyAgentType.
        /// </summary>
        [JsonIgnore]
        public bool IsDigitalWorkerAssignee =>
            Type == WorkflowStepType.Agent
            || (Type == WorkflowStepType.HumanTask && AssigneeKind == WorkflowAssigneeKind.Agent);

        public WorkflowStep Clone()
        {
            return new WorkflowStep(this);
        }

        /// <summary>
        /// Normalizes a deprecated <see cref="WorkflowStepType.Agent"/> value to
        /// <see cref="WorkflowStepType.HumanTask"/> with <see cref="WorkflowAssigneeKind.Agent"/>.
        /// </summary>
        public void NormalizeLegacyAgentType()
        {
            // Steps of any other type keep both their type and their assignee kind.
            if (Type != WorkflowStepType.Agent)
            {
                return;
            }

            Type = WorkflowStepType.HumanTask;
            // Any AssigneeKind the Agent step already had is overwritten.
            AssigneeKind = WorkflowAssigneeKind.Agent;
        }
    }

    [Serializable]
    public sealed class WorkflowTransition
    {
        private string _from = string.Empty;
        private string _to = string.Empty;
        /// <summary>
        /// Defaults to the literal "always"; because it is omitted only when null, the default is
        /// still written, and JSON without a condition keeps "always" after reading.
        /// </summary>
        private string _condition = "always";
        /// <summary>
        /// A priority of 0 is omitted on write and comes back as 0 on read, since the field starts
        /// at 0.
        /// </summary>
        private int _priority;

        [JsonConstructor]
        public WorkflowTransition()
        {
        }

        public WorkflowTransition(WorkflowTransition origin)
        {
            _from = origin._from;
            _to = origin._to;
            _condition = origin._condition;
            _priority = origin._priority;
        }

        [JsonPropertyName("from")]
        public string From
        {
            get => _from;
            // Null becomes empty, as it does for To, so endpoints compare as strings without null
            // checks.
            set => _from = value ?? string.Empty;
        }

        [JsonPropertyName("to")]
        public string To
        {
            get => _to;
            set => _to = value ?? string.Empty;
        }

        [JsonPropertyName("condition")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Condition
        {
            get => _condition;
            set => _condition = value;
        }

        [JsonPropertyName("priority")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int Priority
        {
            get => _priority;
            set => _priority = value;
        }

        public WorkflowTransition Clone()
        {
            return new WorkflowTransition(this);
        }
    }
}
