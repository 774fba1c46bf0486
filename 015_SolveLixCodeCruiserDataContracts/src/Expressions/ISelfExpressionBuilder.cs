/*
 * Builds expression text from a link, a FilterOperator and a comparison value.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public interface ISelfExpressionBuilder
    {
        string BuildExpression(ExpressionLink member, FilterOperator @operator, object value);
    }
}
