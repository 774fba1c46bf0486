using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Data.Relations;

/// <summary>An equitable relation.</summary>
public class EquitableRelation
{
    /// <summary>Initializes a new instance of the <see cref="EquitableRelation"/> class.</summary>
    /// <param name="relation">The relation.</param>
    public EquitableRelation(IRelation relation) => Relation = relation;

    /// <summary>Gets the relation.</summary>
    /// <value>The relation.</value>
    public IRelation Relation { get; }

    /// <summary>Checkes for equality.</summary>
    /// <param name="obj">The other object.</param>
    /// <returns><c>true</c> if equal, <c>false</c> if not.</returns>
    public override bool Equals(object obj)
    {
        var equatableRelation = (obj as EquitableRelation)?.Relation;

        if (equatableRelation == null)
            return false;

        // Parent entities are compared by reference.
        if (Relation.ParentEntity != equatableRelation.ParentEntity)
            return false;

        // This compares field pair counts of the relations.
        if (Relation.Fields.Count() != equatableRelation.Fields.Count())
            return false;

        // Each field pair of this relation must occur in the other one. With equal counts, the
        // other relation cannot hold extra pairs.
        foreach (var field in Relation.Fields)
        {
            if (!equatableRelation.Fields.Any(f => field.ChildField == f.ChildField && field.ParentField == f.ParentField))
                return false;
        }
        return true;
    }

    /// <summary>Gets the hash code for the relation.</summary>
    /// <returns>The hash code for the relation.</returns>
    public override int GetHashCode() => Relation.ParentEntity.GetHashCode();
}
