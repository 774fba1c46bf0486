/*
 * Adapts the base pair controller, which works on any IDatabaseObject, to one concrete database
 * object type T. Its sealed overrides cast their arguments to T and forward them to the abstract
 * typed members that subclasses implement, so subclasses never handle the untyped form.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Compare;

public abstract class DatabasePairController<T, TPair, TPropertyKey, TContext>
    : PairController<IDatabaseObject, TPair, TPropertyKey, TContext>
    where T : IDatabaseObject
    where TPair : ComparedObject<IDatabaseObject, TPair>
    where TContext : ICompareContext<IDatabaseObject, TPair>
{
    public abstract bool IsPair(T source, T target, TContext context);

    public abstract IEnumerable<ObjectProperty<TPropertyKey>> GetObjectProperties(T obj);

    /// <summary>
    /// The cast throws InvalidCastException when source or target is not a T.
    /// </summary>
    public sealed override bool IsPair(IDatabaseObject source,
        IDatabaseObject target,
        TContext context)
        => IsPair((T)source, (T)target, context);

    public sealed override IEnumerable<ObjectProperty<TPropertyKey>> GetObjectProperties(
        IDatabaseObject obj)
        => GetObjectProperties((T)obj);
}
