/*
 * Joins filter conditions; And is zero, so it is the default.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public enum FilterCompositionLogicalOperator
    {
        And, Or
    }
}
