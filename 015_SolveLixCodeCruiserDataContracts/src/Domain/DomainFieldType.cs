namespace SolveLix.CodeCruiser.Data.Contracts.Domain
{
    /// <summary>
    /// Role of a field within its domain group.
    /// </summary>
    public enum DomainFieldType
    {
        /// <summary>
        /// Secondary is the default value.
        /// </summary>
        Secondary,
        Primary,
        DisplayName,

        /// <summary>
        /// No role chosen; it is not written to the project.
        /// </summary>
        Unknown,

        PrimaryKey,
        Text,
        Number,
        Date
    }
}
