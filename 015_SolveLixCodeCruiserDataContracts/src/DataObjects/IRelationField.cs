/*
 * One field pair of a relation, linking a parent property to a child property.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    public interface IRelationField
    {
        IPlainDataObjectProperty ParentField { get; }

        IPlainDataObjectProperty ChildField { get; }
    }
}
