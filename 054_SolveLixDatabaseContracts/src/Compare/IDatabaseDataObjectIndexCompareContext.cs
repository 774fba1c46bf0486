/*
 * Comparison context for indexes that also answers whether a given source field and target field
 * are paired.
 */
using SolveLix.Database.Contracts.Objects;
using SolveLix.Compare.Contracts;

namespace SolveLix.Database.Contracts.Compare
{
    public interface IDatabaseDataObjectIndexCompareContext<TPair> : ICompareContext<IDatabaseObject, TPair>
    {
        bool IsFieldPaired(IDatabaseField source, IDatabaseField target);
    }
}
