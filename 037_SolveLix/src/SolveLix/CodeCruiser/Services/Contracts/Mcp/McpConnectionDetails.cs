using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.Mcp
{
    /// <summary>
    /// Connection state shown to the user. String members default to empty rather than null;
    /// StatusMessage and ToolCount may stay null.
    /// </summary>
    public sealed class McpConnectionDetails
    {
        public bool Enabled { get; set; }

        public string Endpoint { get; set; } = string.Empty;

        public string State { get; set; } = string.Empty;

        public string CursorConfigJson { get; set; } = string.Empty;

        public string StatusMessage { get; set; }

        public int? ToolCount { get; set; }
    }

    /// <summary>
    /// Collects everything a pending automated model change would touch, so it can be reviewed
    /// before applying. All lists are created empty and cannot be replaced.
    /// </summary>
    public sealed class McpMutationReviewSnapshot
    {
        public List<McpEntityReviewItem> Entities { get; } = new List<McpEntityReviewItem>();

        public List<McpEnumReviewItem> Enums { get; } = new List<McpEnumReviewItem>();

        public List<McpRelationReviewItem> Relations { get; } = new List<McpRelationReviewItem>();

        public List<McpQueryReviewItem> Queries { get; } = new List<McpQueryReviewItem>();

        public List<McpWizardReviewItem> Wizards { get; } = new List<McpWizardReviewItem>();

        public List<McpScreenReviewItem> Screens { get; } = new List<McpScreenReviewItem>();

        public List<McpNamedReviewItem> Workflows { get; } = new List<McpNamedReviewItem>();

        public List<McpNamedReviewItem> Agents { get; } = new List<McpNamedReviewItem>();

        public List<string> Operations { get; } = new List<string>();

        public List<McpFileChangeItem> Files { get; } = new List<McpFileChangeItem>();
    }

    /// <summary>
    /// Review snapshot for one enum being added (or changed) with its flat list of members.
    /// </summary>
    public sealed class McpEnumReviewItem
    {
        public string Name { get; set; } = string.Empty;

        public bool IsNew { get; set; }

        public List<McpEnumMemberReviewItem> Members { get; } = new List<McpEnumMemberReviewItem>();
    }

    /// <summary>
    /// Review snapshot for a single screen — the screen's name, list group, and
    /// which query / wizard it's displaying.
    /// </summary>
    public sealed class McpScreenReviewItem
    {
        public string Name { get; set; } = string.Empty;

        public string Group { get; set; }

        public string Query { get; set; }

        public string Wizard { get; set; }
    }

    /// <summary>
    /// Review snapshot identified by name only. Used for both
    /// <see cref="McpMutationReviewSnapshot.Workflows"/> and
    /// <see cref="McpMutationReviewSnapshot.Agents"/>.
    /// </summary>
    public sealed class McpNamedReviewItem
    {
        public string Name { get; set; } = string.Empty;
    }
}
