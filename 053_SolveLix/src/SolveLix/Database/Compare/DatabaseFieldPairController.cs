/*
 * Pairs database fields for comparison by exact name. String equality here is ordinal, so "Id" and
 * "id" are not a pair. Field pairs yield no child pairs, so comparison ends at the field level.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Compare;

public abstract class DatabaseFieldPairController<T, TPair, TPropertyKey>
    : DatabasePairController<T, TPair, TPropertyKey, ICompareContext<IDatabaseObject, TPair>>
    where T : IDatabaseField
    where TPair : ComparedObject<IDatabaseObject, TPair>
{
    /// <summary>
    /// Fields of a pair of objects pair by equal (case-sensitive) names.
    /// </summary>
    public override bool IsPair(T source, T target, ICompareContext<IDatabaseObject, TPair> context)
        => source.Name == target.Name;

    protected override IEnumerable<TPair> MakeChildPairs(TPair pair,
        ICompareContext<IDatabaseObject, TPair> context)
    {
        // An iterator holding only yield break returns an empty sequence, not null.
        yield break;
    }
}
