/*
 * Builds a link that keeps its text as written, using the same string as both filter value and
 * result, and renders filter conditions as a marked as-is expression.
 */
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public sealed class AsIsExpressionLink : ExpressionLink, ISelfExpressionBuilder
    {
        public AsIsExpressionLink(string filterValue) : base(filterValue, filterValue)
        {
        }

        public override ExpressionLinkType Type => ExpressionLinkType.AsIs;

        public string BuildExpression(ExpressionLink member, FilterOperator @operator, object value)
        {
            // The member argument is not used; the operator prints as its enum name, so IsEqualTo
            // with value 5 gives "#as is (X IsEqualTo 5)#".
            return $"#as is ({FilterValue} {@operator} {value})#";
        }
    }
}
