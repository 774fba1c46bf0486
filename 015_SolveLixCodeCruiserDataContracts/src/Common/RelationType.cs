/*
 * Cardinality of a relation between data objects: one-to-many or one-to-one.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public enum RelationType
    {
        OneToMany,
        OneToOne
    }
}
