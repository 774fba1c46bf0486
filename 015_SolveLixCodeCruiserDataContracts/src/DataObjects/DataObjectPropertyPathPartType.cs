/*
 * Kind of a part in a data object property path: left or inner.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    public enum DataObjectPropertyPathPartType
    {
        Left,
        Inner
    }
}
