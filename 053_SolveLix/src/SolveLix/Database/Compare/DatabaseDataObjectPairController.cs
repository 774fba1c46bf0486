/*
 * Pairs the fields and the indexes of a compared data object pair through controllers taken from
 * the compare context, then joins both results into one sequence of child pairs.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Compare
{
    public abstract class DatabaseDataObjectPairController<T, TPair, TPropertyKey> : DatabasePairController<T, TPair, TPropertyKey, IDatabaseDataObjectCompareContext<TPair>> where T : IDatabaseDataObject where TPair : ComparedObject<IDatabaseObject, TPair>
	{
		protected override IEnumerable<TPair> MakeChildPairs(TPair pair, IDatabaseDataObjectCompareContext<TPair> context)
		{
			IDatabaseDataObject source = (IDatabaseDataObject)pair.Source;
			IDatabaseDataObject target = (IDatabaseDataObject)pair.Target;
			// A missing source or target yields an empty sequence rather than null.
			IEnumerable<IDatabaseField> sourceFields = source?.Fields.AsEnumerable() ?? [];
			IEnumerable<IDatabaseField> targetFields = target?.Fields.AsEnumerable() ?? [];
			IEnumerable<IDatabaseDataObjectIndex> sourceIndexes = source?.Indexes.AsEnumerable() ?? [];
			// If the source exists but lacks index support, target indexes are ignored; with no
			// source, all target indexes are used.
			IEnumerable<IDatabaseDataObjectIndex> targetIndexes = ((target != null) && ((source == null) || (source.SupportIndexes))) ? (target.Indexes) : [];
			IPairController<IDatabaseField, TPair, ICompareContext<IDatabaseObject, TPair>> FieldPairController = context.FieldPairController;
			IPairController<IDatabaseDataObjectIndex, TPair, IDatabaseDataObjectIndexCompareContext<TPair>> IndexPairController = context.IndexPairController;
			// Union puts field pairs first and drops any pair equal to one already yielded.
			return (FieldPairController.MakePairs(sourceFields, targetFields, context.CreateDatabaseFieldsContext(pair))).Union(IndexPairController.MakePairs(sourceIndexes, targetIndexes, context.CreateDatabaseIndexesContext(pair)));
		}
	}
}
