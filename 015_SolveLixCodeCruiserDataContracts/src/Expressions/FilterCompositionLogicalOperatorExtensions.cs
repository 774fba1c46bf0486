/*
 * Converts logical filter operators to and from their text names. GetOpName writes lowercase
 * words, which ResolveOpName reads back; ResolveOpName also accepts symbol forms.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public static class FilterCompositionLogicalOperatorExtensions
    {
        public static string GetOpName(this FilterCompositionLogicalOperator value)
        {
            return value switch
                    {
                            FilterCompositionLogicalOperator.And => "and",
                            FilterCompositionLogicalOperator.Or => "or",
                            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
                    };
        }

        public static FilterCompositionLogicalOperator ResolveOpName(string opName)
        {
            // Lowercased and trimmed first, so " OR " and "||" both give Or; anything unrecognized
            // throws ArgumentOutOfRangeException, and a null string throws NullReferenceException.
            return opName.ToLowerInvariant().Trim() switch
                    {
                            "and" or "&&" => FilterCompositionLogicalOperator.And,
                            "or" or "||" => FilterCompositionLogicalOperator.Or,
                            _ => throw new ArgumentOutOfRangeException(nameof(opName), opName, null)
                    };
        }
    }
}
