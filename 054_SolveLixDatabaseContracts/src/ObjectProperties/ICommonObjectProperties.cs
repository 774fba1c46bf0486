/*
 * Exposes the property keys for index fields and for a relation's child, its parent and their
 * field lists. The base interface types these keys as object; the generic one types them as
 * TPropertyKey.
 */
using SolveLix.Compare.Contracts;

namespace SolveLix.Database.Contracts.ObjectProperties
{
    public interface ICommonObjectProperties
    {
        object IndexFields { get; }
        object RelationChild { get; }
        object RelationParent { get; }

        object RelationChildFields { get; }
        object RelationParentFields { get; }
    }

    /// <summary>
    /// Each member hides the object-typed one with a TPropertyKey version, and covariance lets a
    /// derived key type pass as a base one.
    /// </summary>
    public interface ICommonObjectProperties<out TPropertyKey> : ICommonObjectProperties
    {
        new TPropertyKey IndexFields { get; }
        new TPropertyKey RelationChild { get; }
        new TPropertyKey RelationParent { get; }

        new TPropertyKey RelationChildFields { get; }
        new TPropertyKey RelationParentFields { get; }
    }
}
