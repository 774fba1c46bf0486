/*
 * A data object property that leads to another data object through a relation, and carries
 * validation rules.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    public interface INavigationDataObjectProperty : IDataObjectProperty, IHasValidationRule
    {
        IDataObject DataObject { get; }
        IRelation Relation { get; }
    }
}
