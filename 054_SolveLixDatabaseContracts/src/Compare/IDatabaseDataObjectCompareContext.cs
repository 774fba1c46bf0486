/*
 * Declares the comparison context for a database data object. It exposes pair controllers for the
 * object's fields and indexes, and builds the child contexts used to compare those fields and
 * indexes for a given pair.
 */
using SolveLix.Database.Contracts.Objects;
using SolveLix.Compare.Contracts;

namespace SolveLix.Database.Contracts.Compare
{
    public interface IDatabaseDataObjectCompareContext<TPair> : ICompareContext<IDatabaseObject, TPair>
    {
        IPairController<IDatabaseField, TPair, ICompareContext<IDatabaseObject, TPair>> FieldPairController { get; }
        IPairController<IDatabaseDataObjectIndex, TPair, IDatabaseDataObjectIndexCompareContext<TPair>> IndexPairController { get; }

        ICompareContext<IDatabaseObject, TPair> CreateDatabaseFieldsContext(TPair pair);
        IDatabaseDataObjectIndexCompareContext<TPair> CreateDatabaseIndexesContext(TPair pair);
    }
}
