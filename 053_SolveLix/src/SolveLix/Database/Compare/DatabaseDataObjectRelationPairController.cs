/*
 * Matches relations between data objects in a source and a target database, relying on pairs
 * already made for the objects each relation connects. MakePairs groups relations first by the
 * pair of their parent object and then by the pair of their child object. It emits a pair for each
 * match and one-sided pairs for relations found on only one side. GetObjectProperties describes a
 * relation by its child, child fields, parent and parent fields. CompareProperty judges the object
 * and field-collection properties through the context's pairing, not by value, so the context must
 * already hold those pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SolveLix.Compare;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.ObjectProperties;

namespace SolveLix.Database.Compare
{
    /// <summary>
    /// A pair controller for datalink pair objects.
    /// </summary>
    public abstract class DatabaseDataObjectRelationPairController<T, TPair, TPropertyKey> : DatabasePairController<T, TPair, TPropertyKey, IDatabaseDataObjectRelationCompareContext<TPair>> 
        where T : IDatabaseDataObjectRelation where TPair : ComparedObject<IDatabaseObject, TPair>
    {
        #region Abstract Properties

        /// <summary>
        /// Keys for the four properties a relation exposes; they must differ from one another,
        /// because CompareProperty picks the cast by the first key that matches, and a shared key
        /// could send a field collection down the data-object branch.
        /// </summary>
        protected abstract TPropertyKey ParentPropertyKey { get; }
        protected abstract TPropertyKey ParentFieldsPropertyKey { get; }
        protected abstract TPropertyKey ChildPropertyKey { get; }
        protected abstract TPropertyKey ChildFieldsPropertyKey { get; }

        #endregion

        #region Overrides

        /// <summary>
        /// Implement the parent and child pointers
        /// </summary>
        public override bool CompareProperty(TPropertyKey key, object sourceValue, object targetValue, IDatabaseDataObjectRelationCompareContext<TPair> context)
        {
            // look in the list of pairs
            if (this.ParentPropertyKey.Equals(key) || this.ChildPropertyKey.Equals(key))
            {
                // Parent and child hold data objects; they count as equal when the context has
                // paired the source object with the target object, not when their values match.
                var source = (IDatabaseDataObject)sourceValue;
                var target = (IDatabaseDataObject)targetValue;
                return context.IsPaired(source, target);
            }

            // look in the list of pairs
            if (this.ParentFieldsPropertyKey.Equals(key) || this.ChildFieldsPropertyKey.Equals(key))
            {
                // Field collections are likewise judged by whether the context pairs the two
                // collections.
                var source = (IFieldCollection)sourceValue;
                var target = (IFieldCollection)targetValue;
                return context.IsPaired(source, target);
            }

            return base.CompareProperty(key, sourceValue, targetValue, context);
        }

        protected override IEnumerable<TPair> MakeChildPairs(TPair pair, IDatabaseDataObjectRelationCompareContext<TPair> context)
        {
            // A relation has no nested objects, so no pairs are produced beneath a relation pair.
            yield break;
        }

        public override IEnumerable<ObjectProperty<TPropertyKey>> GetObjectProperties(T obj)
        {
            yield return CreateProperty(this.ChildPropertyKey, obj.Child);
            // The child field collection is built from the child object and each entry's
            // ChildField, in Fields order, so it lines up position by position with the parent
            // collection built below.
            yield return CreateProperty(this.ChildFieldsPropertyKey, new FieldCollection(obj.Child, obj.Fields.Select(f=>f.ChildField).ToArray()));
            
            yield return CreateProperty(this.ParentPropertyKey, obj.Parent);
            yield return CreateProperty(this.ParentFieldsPropertyKey, new FieldCollection(obj.Parent, obj.Fields.Select(f=>f.ParentField).ToArray()));
        }

        /// <summary>
        /// Not supported; pairs are made in MakePairs.
        /// </summary>
        public sealed override bool IsPair(T source, T target, IDatabaseDataObjectRelationCompareContext<TPair> context)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported; pairs are made in MakePairs.
        /// </summary>
        protected sealed override IDatabaseObject GetPair(IDatabaseObject source, List<IDatabaseObject> targetColl, IDatabaseDataObjectRelationCompareContext<TPair> context)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Implementation

        public override IEnumerable<TPair> MakePairs(
            IEnumerable<IDatabaseObject> sourceCollection,
            IEnumerable<IDatabaseObject> targetCollection,
            IDatabaseDataObjectRelationCompareContext<TPair> context)
        {
            // Relations whose parent object has no pair are dropped here and never produce a pair,
            // not even a one-sided one. The same holds for relations whose child has no pair. The
            // grouping key is the pair of the parent object, so source and target groups can be
            // looked up by the same key.
            var pairBySourceObjectId = sourceCollection.Cast<T>().Where(r => context.GetPairBySource(r.Parent) != null && context.GetPairBySource(r.Child) != null).GroupBy(r => context.GetPairBySource(r.Parent)).ToDictionary(g => g.Key, g => g.ToList());
            // Target relations are keyed the same way through GetPairByTarget; one pair object
            // stands for both sides, so source and target groups under the same parent pair share
            // a key.
            var pairByTargetObjectId = targetCollection.Cast<T>().Where(r => context.GetPairByTarget(r.Parent) != null && context.GetPairByTarget(r.Child) != null).GroupBy(r => context.GetPairByTarget(r.Parent)).ToDictionary(g => g.Key, g => g.ToList());

            foreach (var n in pairBySourceObjectId)
            {
                List<T> found;
                
                // either a create or detete
                if (!pairByTargetObjectId.TryGetValue(n.Key, out found))
                {
                    // No target relation hangs off this parent pair, so each source relation
                    // becomes a source-only pair.
                    foreach (var s in n.Value)
                    {
                        yield return this.MakePair(s, null, context);
                    }
                    continue;
                }
                
                // Removing the matched group leaves only target groups with no source counterpart,
                // which are emitted as target-only pairs after the outer loop.
                pairByTargetObjectId.Remove(n.Key);

                var sources = n.Value;
                // Within one parent pair, relations are split by the pair of their child object,
                // so only relations linking the same paired parent and child are candidates for
                // each other.
                var pairBySource = sources.GroupBy(s => context.GetPairBySource(s.Child)).Where(r => r.Key != null).ToDictionary(g => g.Key, g => g.ToList());
                var pairByTarget = found.GroupBy(s => context.GetPairByTarget(s.Child)).Where(r => r.Key != null).ToDictionary(g => g.Key, g => g.ToList());

                foreach (var s in pairBySource)
                {
                    if (pairByTarget.Keys.Contains(s.Key))
                    {
                        var sourceChildRelation = s.Value;
                        var targetChildRelation = pairByTarget[s.Key];
                        
                        // With exactly one relation on each side, the two are paired without
                        // looking at their fields.
                        if (sourceChildRelation.Count == 1 && targetChildRelation.Count == 1)
                        {
                            yield return this.MakePair(sourceChildRelation[0], targetChildRelation[0], context);
                        }
                        else
                        {
                            foreach (var sr in sourceChildRelation)
                            {
                                // Several relations link the same objects, so each source relation
                                // takes the first remaining target relation whose child and parent
                                // field collections compare equal; two source relations and one
                                // target yield at most one matched pair plus one source-only pair.
                                var targetChild = targetChildRelation.FirstOrDefault(t => this.CompareByProperties(sr, t, context, this.ChildFieldsPropertyKey, this.ParentFieldsPropertyKey));
                                // Removing the match keeps a target relation from being claimed
                                // twice; targetChild stays null when nothing matched, giving a
                                // source-only pair.
                                if (targetChild != null)
                                    targetChildRelation.Remove(targetChild);
                                
                                yield return this.MakePair(sr, targetChild, context);
                            }

                            // Target relations left unclaimed become target-only pairs.
                            foreach (var tr in targetChildRelation)
                            {
                                yield return this.MakePair(null, tr, context);
                            }
                        }
                        
                        // Removing the key leaves pairByTarget holding only child groups without
                        // source counterparts, which are emitted after this loop.
                        pairByTarget.Remove(s.Key);
                    }
                    else
                    {
                        // No target relation links to this child pair, so these source relations
                        // become source-only pairs.
                        foreach (var sr in s.Value)
                        {
                            yield return this.MakePair(sr, null, context);
                        }
                    }
                }

                foreach (var tr in pairByTarget.SelectMany(g => g.Value))
                {
                    yield return this.MakePair(null, tr, context);
                }
            }

            // Target groups whose parent pair never appeared among the source groups.
            foreach (var tr in pairByTargetObjectId.SelectMany(g => g.Value))
            {
                yield return this.MakePair(null, tr, context);
            }
        }

        #endregion
    }
}
