/*
 * One column pairing in a relation: a child field matched to a parent field.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseDataObjectRelationField
    {
        IDatabaseField ChildField { get; }
        IDatabaseField ParentField { get; }
    }
}
