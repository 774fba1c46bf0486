using SolveLix.Compare;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.ObjectProperties;

namespace SolveLix.Database.Compare;

/// <summary>
/// Base for controllers of index pairs: an index's fields are one property, equal when the fields
/// are paired one by one in the same order.
/// </summary>
public abstract class DatabaseDataObjectIndexPairController<T, TPair, TPropertyKey>
    : DatabasePairController<T, TPair, TPropertyKey, IDatabaseDataObjectIndexCompareContext<TPair>>
    where T : IDatabaseDataObjectIndex
    where TPair : ComparedObject<IDatabaseObject, TPair>
{
    protected abstract TPropertyKey FieldsPropertyKey { get; }

    public override IEnumerable<ObjectProperty<TPropertyKey>> GetObjectProperties(T obj)
    {
        yield return CreateProperty(FieldsPropertyKey, new FieldCollection(obj.Parent, obj.Fields.ToArray()));
    }

    public override bool CompareProperty(TPropertyKey key, object sourceValue, object targetValue,
        IDatabaseDataObjectIndexCompareContext<TPair> context)
    {
        if (!FieldsPropertyKey.Equals(key))
            return base.CompareProperty(key, sourceValue, targetValue, context);

        var source = ((IFieldCollection)sourceValue).Fields.ToList();
        var target = ((IFieldCollection)targetValue).Fields.ToList();
        return source.Count == target.Count && source.Zip(target).All(p => context.IsFieldPaired(p.First, p.Second));
    }

    protected override IEnumerable<TPair> MakeChildPairs(TPair pair, IDatabaseDataObjectIndexCompareContext<TPair> context)
    {
        // Index fields are compared as a property, not as child pairs.
        yield break;
    }
}
