/*
 * Renders a filter as a JavaScript boolean expression. Constants become JavaScript literals:
 * numbers in invariant culture, dates as quoted ISO strings, enum values as camelCase member
 * access, and strings single-quoted with escapes. HandleConst is internal and static so the OData
 * context can reuse it with another quote escape. For case-insensitive comparisons the string
 * constant is upper-cased here, and the equality templates call toUpperCase() on both sides at run
 * time. Several string operators throw NotImplementedException.
 */
using System;
using System.Globalization;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter.JavaScript;

public class JavaScriptExpressionContext : ExpressionContext
{
    internal JavaScriptExpressionContext(Func<string, ExpressionLink> leftHandler, Func<string, ExpressionLink>? rightLinkHandler = null)
        : base(leftHandler, rightLinkHandler)
    {
    }
    
    protected override ExpressionOperand HandleConstValue(DataTypeDescriptor descriptor, IDataTypeManager typesManager, object value, bool isSupportCaseSensitivity, bool isCaseSensitive)
    {
        return new ExpressionOperand(value, HandleConst(descriptor, typesManager, value, isSupportCaseSensitivity, isCaseSensitive));
    }
    
    internal static string HandleConst(DataTypeDescriptor descriptor, IDataTypeManager? typesManager, object? value, bool isSupportCaseSensitivity, bool isCaseSensitive, string quoteEscape = "\\'")
    {
        switch (value)
        {
            case string ls:
                return HandleStringConstant(ls, descriptor, isSupportCaseSensitivity, isCaseSensitive, quoteEscape);

            case DateTime time:
                // "O" is the round-trip ISO 8601 format; the result is a quoted string, not a Date
                // object.
                return string.Format("'{0:O}'", time);

            case bool b:
                // Lower-case JavaScript keywords, since bool.ToString would give "True" or
                // "False".
                return b ? "true" : "false";

            case double i:
                // Invariant culture always uses '.' as the decimal point; a culture comma would
                // break JavaScript syntax.
                return i.ToString(CultureInfo.InvariantCulture);

            case decimal i:
                return i.ToString(CultureInfo.InvariantCulture);

            case float i:
                return i.ToString(CultureInfo.InvariantCulture);
                
            // This guarded case must stay above the plain null case. A null for a non-nullable
            // value type becomes undefined, while nullable or reference types get null.
            case null when descriptor.Type.IsValueType(typesManager) && !descriptor.Handle.IsNullable:
                return "undefined";

            case null:
                return "null";

            default:
                return value.ToString();
        }
    }

    private static string HandleStringConstant(string val, DataTypeDescriptor dataTypeDescriptor, bool isSupportCaseSensitivity, bool isCaseSensitive, string quoteEscape)
    {
        if (dataTypeDescriptor.Type is EnumDataType enumType)
        {
            string enumConstantValue = val;
            IEnumTypeValue? tv = enumType.Enum.Values.FirstOrDefault(v => v.ConstantValue == enumConstantValue);

            // Enum name and member are both camel-cased into member access. An unknown constant
            // yields unquoted "#error ..." text inside the expression.
            return tv != null ? $"{enumType.Enum.CodeName.ToCamelCase()}.{tv.CodeName.ToCamelCase()}" : $"#error can't find value of enum {enumType.Enum.CodeName}";
        }

        // Backslashes are doubled and single quotes escaped, by default with a backslash: it's
        // becomes 'it\'s'.
        string next = "'" + val.Replace("\\", "\\\\").Replace("'", quoteEscape) + "'";

        // With case sensitivity supported but off, the whole quoted literal is upper-cased: 'abc'
        // becomes 'ABC'. Backslashes and quotes have no case, so the escapes are unaffected.
        return isSupportCaseSensitivity && isCaseSensitive == false 
               ? next.ToUpperInvariant() 
               : next;
    }
    
    protected override string ResolveOperation(FilterOperator op, bool supportsCaseSensitivity, bool isCaseSensitive, ExpressionOperand leftOperand, ExpressionOperand rightOperand)            
    {
        // {0} is the left operand and {1} the right one, both filled in later.
        return op switch
        {
            FilterOperator.IsLessThan => "{0} < {1}",
            FilterOperator.IsLessThanOrEqualTo => "{0} <= {1}",
            FilterOperator.IsEqualTo => (supportsCaseSensitivity && isCaseSensitive == false) ? "{0}.toUpperCase() === {1}.toUpperCase()" : "{0} === {1}",
            FilterOperator.IsNotEqualTo => (supportsCaseSensitivity && isCaseSensitive == false) ? "{0}.toUpperCase() !== {1}.toUpperCase()" : "{0} !== {1}",
            FilterOperator.IsGreaterThanOrEqualTo => "{0} >= {1}",
            FilterOperator.IsGreaterThan => "{0} > {1}",
            FilterOperator.IsNull => "{0} === null",
            FilterOperator.IsNotNull => "{0} !== null",
            FilterOperator.IsEmpty => "!{0}",
            FilterOperator.IsNotEmpty => "{0}",
            FilterOperator.Contains => "contains({0}, {1})",
            FilterOperator.StartsWith or
            FilterOperator.EndsWith or
            FilterOperator.DoesNotContain or
            FilterOperator.IsContainedIn or
            FilterOperator.IsNotContainedIn => throw new NotImplementedException("Implement string operators for javascript"),
            _ => throw new ArgumentOutOfRangeException(nameof(op))
        };
    }

    protected override string ResolveSetOperator(FilterCompositionLogicalOperator op)
    {
        // Spaces around the operator keep the joined parts readable.
        return op switch
        {
            FilterCompositionLogicalOperator.And => " && ",
            FilterCompositionLogicalOperator.Or => " || ",
            _ => throw new ArgumentOutOfRangeException(nameof(op))
        };
    }
}
