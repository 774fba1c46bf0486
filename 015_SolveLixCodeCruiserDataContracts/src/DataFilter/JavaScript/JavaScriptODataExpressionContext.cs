/*
 * Builds OData $filter text that sits inside a single-quoted JavaScript string. Spaces are written
 * as '+', and constants come from JavaScriptExpressionContext.HandleConst using OData quote
 * doubling, after which every quote is backslash-escaped for the surrounding string. Linked
 * operands break out of the string and are concatenated in at run time. Case-insensitive
 * comparisons wrap the left operand in toupper().
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter.JavaScript;

public class JavaScriptODataExpressionContext : ExpressionContext
{
    internal JavaScriptODataExpressionContext(Func<string, ExpressionLink> leftHandler, Func<string, ExpressionLink>? rightLinkHandler = null)
        : base(leftHandler, rightLinkHandler)
    {
    }
    protected override ExpressionOperand HandleValueResult(ExpressionOperand operand)
    {
        if (operand.IsLink == false)
            return operand;

        // A link such as x.Name becomes ' + x.Name + ', closing the string, concatenating the
        // value at run time and reopening it. RawValue and Link are kept unchanged.
        return new ExpressionOperand(operand.RawValue, "' + " + operand.Result + " + '", operand.Link);
    }
    
    protected override ExpressionOperand HandleConstValue(DataTypeDescriptor descriptor, IDataTypeManager typesManager, object value, bool isSupportCaseSensitivity, bool isCaseSensitive)
    {
        // OData doubles a quote inside a literal: it's becomes 'it''s'.
        string result = JavaScriptExpressionContext.HandleConst(descriptor, typesManager, value, isSupportCaseSensitivity, isCaseSensitive, "''");

        // Trace for it's: HandleConst gives 'it''s', and this Replace turns it into \'it\'\'s\',
        // which is valid inside the single-quoted JavaScript string.
        return new ExpressionOperand(value, result.Replace("'", "\\'"));
    }

    protected override string ResolveOperation(FilterOperator op, bool supportsCaseSensitivity, bool isCaseSensitive, ExpressionOperand leftOperand, ExpressionOperand rightOperand)
    {
        // Only the equality operators and the string functions use this wrapper; lt, le, gt and ge
        // always compare the raw left operand.
        string left = (supportsCaseSensitivity == false || isCaseSensitive)
                      ? "{0}"
                      : "toupper({0})";

        return op switch
        {
            FilterOperator.IsEqualTo => left + "+eq+{1}",
            FilterOperator.IsNotEqualTo => left + "+ne+{1}",
            FilterOperator.IsLessThan => "{0}+lt+{1}",
            FilterOperator.IsLessThanOrEqualTo => "{0}+le+{1}",
            FilterOperator.IsGreaterThan => "{0}+gt+{1}",
            FilterOperator.IsGreaterThanOrEqualTo => "{0}+ge+{1}",
            FilterOperator.IsNull => "{0}+eq+null",
            FilterOperator.IsNotNull => "{0}+ne+null",
            FilterOperator.IsEmpty => "({0}+eq+null+or+{0}+eq+\\'\\')",
            FilterOperator.IsNotEmpty => "({0}+ne+null+and+{0}+ne+\\'\\')",
            FilterOperator.StartsWith => "({0}+ne+null+and+startswith(" + left + ", {1}))",
            FilterOperator.EndsWith => "({0}+ne+null+and+endswith(" + left + ", {1}))",
            FilterOperator.Contains => "({0}+ne+null+and+contains(" + left + ", {1}))",
            FilterOperator.DoesNotContain => "({0}+ne+null+and+not+contains(" + left + ", {1}))",
            FilterOperator.IsContainedIn => "({0}+ne+null+and+substringof({1}, " + left + "))",
            FilterOperator.IsNotContainedIn => "({0}+ne+null+and+not+substringof({1}, " + left + "))",
            _ => throw new ArgumentOutOfRangeException(nameof(op))
        };
    }

    protected override string ResolveSetOperator(FilterCompositionLogicalOperator op)
    {
        // The '+' characters act as the spaces around the OData keyword.
        return op switch
        {
            FilterCompositionLogicalOperator.And => "+and+",
            FilterCompositionLogicalOperator.Or => "+or+",
            _ => throw new ArgumentOutOfRangeException(nameof(op))
        };
    }

}
