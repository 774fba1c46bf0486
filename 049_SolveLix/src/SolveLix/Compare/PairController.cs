/*
 * Base logic for pairing items from two collections and comparing each pair. MakePairs matches
 * each source item to the first remaining target that IsPair accepts and removes that target so it
 * cannot be matched twice. Targets still unmatched afterwards are emitted with no source. MakePair
 * creates the pair through the context, lets the subclass build child pairs, and only then
 * compares properties. Subclasses supply the matching rule, property extraction and child pairing.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.Compare.Contracts;

namespace SolveLix.Compare;

public abstract class PairController<T, TPair, TPropertyKey, TContext> : IPairController<T, TPair, TContext>
    where T : class where TPair : ComparedObject<T, TPair>
    where TContext : ICompareContext<T, TPair>
{
    public abstract bool IsPair(T source, T target, TContext context);

    public abstract IEnumerable<ObjectProperty<TPropertyKey>> GetObjectProperties(T obj);

    protected abstract IEnumerable<TPair> MakeChildPairs(TPair pair, TContext context);

    protected static ObjectProperty<TPropertyKey> CreateProperty(TPropertyKey key, object value) => new(key, value);
    protected static ComparedProperty<TPropertyKey> AddedComparedProperty(ObjectProperty<TPropertyKey> p) =>
        new(p.Key, CompareStatus.Added, p.Value, null);

    protected static ComparedProperty<TPropertyKey> RemovedComparedProperty(ObjectProperty<TPropertyKey> p) =>
        new(p.Key, CompareStatus.Deleted, null, p.Value);

    /// <summary>
    /// Scans the targets in order and returns null when none of the remaining ones matches.
    /// </summary>
    protected virtual T GetPair(T source, List<T> targetColl, TContext context)
    {
        return targetColl.FirstOrDefault(target => IsPair(source, target, context));
    }

    public void CompareProperties(TPair pair, TContext context)
    {
        // Materialised so the lazily built property sequence is evaluated once and then stored.
        pair.Properties = [.. CompareProperties(pair.Source, pair.Target, context)];
        pair.IsIgnored = context.IsObjectIgnored(pair);

        if (pair.Target == null)
        {
            pair.PropertiesStatus = CompareStatus.Added;
        }
        else if (pair.Source == null)
        {
            pair.PropertiesStatus = CompareStatus.Deleted;
        }
        else
        {
            pair.PropertiesStatus = pair.Properties.Any(p => p.Status != CompareStatus.Equal)
                ? CompareStatus.Different
                : CompareStatus.Equal;
        }
    }

    protected bool CompareByProperties(T source, T target, TContext context, params TPropertyKey[] properties)
    {
        var eqProps = CompareProperties(source, target, context);
        // With no keys given, every property counts; otherwise only properties whose key is listed
        // are checked. Ignored properties count as equal.
        if (properties is { Length: > 0 })
            eqProps = eqProps.Where(p => properties.Contains(p.Key));

        return eqProps.All(p => p.Status == CompareStatus.Equal || p.Status == CompareStatus.Ignored);
    }

    /// <summary>
    /// Matches properties by key. Example: source keys {A,B} and target keys {B,C} give A Added, B
    /// Equal or Different per CompareProperty, and C Deleted.
    /// </summary>
    public virtual IEnumerable<ComparedProperty<TPropertyKey>> CompareProperties(T source, T target, TContext context)
    {
        if (target == null)
            return GetObjectProperties(source).Select(AddedComparedProperty);
        if (source == null)
            return GetObjectProperties(target).Select(RemovedComparedProperty);
        
        var targetProperties = GetObjectProperties(target).ToList();

        var comparedSourceProperties = GetObjectProperties(source).Select(pSrc =>
        {
            var pTrgt = targetProperties.FirstOrDefault(p => p.Key.Equals(pSrc.Key));
            if (pTrgt == null)
                return AddedComparedProperty(pSrc);

            // Removing the matched target property stops it from matching again and leaves only
            // unmatched ones for the Deleted pass.
            targetProperties.Remove(pTrgt);
            var compStatus = CompareProperty(pSrc.Key, pSrc.Value, pTrgt.Value, context)
                ? CompareStatus.Equal
                : CompareStatus.Different;

            return new ComparedProperty<TPropertyKey>(pSrc.Key, compStatus, pSrc.Value, pTrgt.Value);
        });

        var comparedTargetProperties = targetProperties.Select(RemovedComparedProperty);

        // Both sequences are lazy. Union reads the source results fully before the target
        // leftovers, so every removal above happens before the leftovers are read.
        return comparedSourceProperties.Union(comparedTargetProperties);
    }

    public virtual bool CompareProperty(TPropertyKey key, object sourceValue, object targetValue, TContext context)
    {
        // object.Equals treats two nulls as equal; otherwise it defers to the source value's
        // Equals.
        return Equals(sourceValue, targetValue);
    }

    public TPair MakePair(T source, T target, TContext context)
    {
        var pair = context.CreatePair(source, target);
        // Children are attached before CompareProperties, so the pair is complete when the context
        // decides whether it is ignored.
        var childes = MakeChildPairs(pair, context);
        if (childes != null)
            pair.Children.AddRange(childes);
        CompareProperties(pair, context);

        return pair;
    }

    public virtual IEnumerable<TPair> MakePairs(IEnumerable<T> sourceCollection, IEnumerable<T> targetCollection,
        TContext context)
    {
        // Copied so that removing matched targets leaves the caller's collection untouched.
        var targetColl = targetCollection.ToList();

        foreach (var source in sourceCollection)
        {
            var pairTarget = GetPair(source, targetColl, context);
            if (pairTarget != null)
                targetColl.Remove(pairTarget);
            
            yield return MakePair(source, pairTarget, context);
        }

        foreach (var target in targetColl)
        {
            // For a class T, default is null, giving a pair with only a target.
            yield return MakePair(default, target, context);
        }
    }
}
