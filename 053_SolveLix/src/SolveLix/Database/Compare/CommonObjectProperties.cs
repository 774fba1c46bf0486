using SolveLix.Database.Contracts.ObjectProperties;

namespace SolveLix.Database.Compare;

/// <summary>
/// The property keys a platform uses for relation ends, their fields and index fields.
/// </summary>
public sealed class CommonObjectProperties<TPropertyKey>(
      TPropertyKey relationChild,
      TPropertyKey relationParent,
      TPropertyKey relationChildFields,
      TPropertyKey relationParentFields,
      TPropertyKey indexFields) : ICommonObjectProperties<TPropertyKey>
{
    /// <summary>
    /// The constructor order differs from this list: indexFields is the last argument, after the
    /// four relation keys.
    /// </summary>
    public TPropertyKey IndexFields { get; } = indexFields;
    public TPropertyKey RelationChild { get; } = relationChild;
    public TPropertyKey RelationParent { get; } = relationParent;
    public TPropertyKey RelationChildFields { get; } = relationChildFields;
    public TPropertyKey RelationParentFields { get; } = relationParentFields;

    /// <summary>
    /// The non-generic members box the keys for callers that do not know TPropertyKey.
    /// </summary>
    object ICommonObjectProperties.IndexFields => IndexFields;
    object ICommonObjectProperties.RelationChild => RelationChild;
    object ICommonObjectProperties.RelationParent => RelationParent;
    object ICommonObjectProperties.RelationChildFields => RelationChildFields;
    object ICommonObjectProperties.RelationParentFields => RelationParentFields;
}
