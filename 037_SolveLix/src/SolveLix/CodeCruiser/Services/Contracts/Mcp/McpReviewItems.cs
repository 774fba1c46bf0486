using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.Mcp
{
    /// <summary>
    /// Review snapshot for one entity with its plain fields.
    /// </summary>
    public sealed class McpEntityReviewItem
    {
        public string Name { get; set; } = string.Empty;

        public string DisplayName { get; set; } = string.Empty;

        public string Group { get; set; }

        public bool IsNew { get; set; }

        public List<McpFieldReviewItem> Fields { get; } = new List<McpFieldReviewItem>();
    }

    /// <summary>
    /// Review snapshot for one plain field of an entity; DataType is the type's name.
    /// </summary>
    public sealed class McpFieldReviewItem
    {
        public string Name { get; set; } = string.Empty;

        public string DisplayName { get; set; } = string.Empty;

        public string DataType { get; set; } = string.Empty;

        public bool Required { get; set; }

        public bool IsNew { get; set; }
    }

    /// <summary>
    /// Review snapshot for one enum member; Value is kept as text.
    /// </summary>
    public sealed class McpEnumMemberReviewItem
    {
        public string Name { get; set; } = string.Empty;

        public string Value { get; set; } = string.Empty;

        public bool IsNew { get; set; }
    }

    /// <summary>
    /// Review snapshot for one relation, named by its parent, child and the child's field.
    /// </summary>
    public sealed class McpRelationReviewItem
    {
        public string ParentEntity { get; set; } = string.Empty;

        public string ChildEntity { get; set; } = string.Empty;

        public string ChildField { get; set; } = string.Empty;

        public bool IsNew { get; set; }
    }

    /// <summary>
    /// Review snapshot for one query: its source entity and the names of its fields.
    /// </summary>
    public sealed class McpQueryReviewItem
    {
        public string Name { get; set; } = string.Empty;

        public string SourceEntity { get; set; } = string.Empty;

        public List<string> Fields { get; } = new List<string>();
    }

    /// <summary>
    /// Review snapshot for one wizard: its entity and the names of its pages.
    /// </summary>
    public sealed class McpWizardReviewItem
    {
        public string Name { get; set; } = string.Empty;

        public string Entity { get; set; }

        public List<string> Pages { get; } = new List<string>();
    }

    /// <summary>
    /// One file a pending change would write; the review lists only how many there are.
    /// </summary>
    public sealed class McpFileChangeItem
    {
    }
}
