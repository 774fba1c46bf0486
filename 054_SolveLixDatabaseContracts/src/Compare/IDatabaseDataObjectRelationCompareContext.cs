/*
 * Comparison context for relations. It tells whether data objects or field collections on both
 * sides are paired, and finds a data object's pair from either the source side or the target side.
 */
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Compare.Contracts;

namespace SolveLix.Database.Contracts.Compare
{
    public interface IDatabaseDataObjectRelationCompareContext<TPair> : ICompareContext<IDatabaseObject, TPair>
    {
        bool IsPaired(IDatabaseDataObject source, IDatabaseDataObject target);

        bool IsPaired(IFieldCollection source, IFieldCollection target);

        TPair GetPairBySource(IDatabaseDataObject obj);

        TPair GetPairByTarget(IDatabaseDataObject obj);
    }
}
