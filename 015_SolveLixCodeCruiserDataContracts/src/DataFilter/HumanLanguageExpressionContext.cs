/*
 * Renders a filter as readable text for display instead of as executable code. The base
 * ExpressionContext calls these overrides: constants are formatted with the current culture and
 * localized resource strings, an operation becomes a template naming the operator with an optional
 * case-sensitivity sign, and sets are joined with localized And or Or words. Enum constants are
 * shown by their code name.
 */
using System;
using System.Globalization;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Properties;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter
{
    public sealed class HumanLanguageExpressionContext : ExpressionContext
    {
        internal HumanLanguageExpressionContext(Func<string, ExpressionLink> leftHandler, Func<string, ExpressionLink>? rightLinkHandler = null)
            : base(leftHandler, rightLinkHandler)
        {
        }
        
        protected override ExpressionOperand HandleConstValue(DataTypeDescriptor descriptor, IDataTypeManager typesManager, object value, bool isSupportCaseSensitivity, bool isCaseSensitive)
        {
            // Pairs the raw value with its display text so both stay available to the caller.
            return new ExpressionOperand(value, HandleConst(descriptor, value));
        }

        private static string? HandleConst(DataTypeDescriptor descriptor, object? value)
        {
            switch (value)
            {
                case string ls:
                    // For an enum type the string is a stored constant that is looked up to show
                    // its code name. With no match, an error placeholder text is returned instead
                    // of throwing.
                    if (descriptor.Type is EnumDataType enumType)
                    {
                        IEnumTypeValue? tv = enumType.Enum.Values.FirstOrDefault(v => v.ConstantValue == ls);

                        return tv != null ? tv.CodeName : $"'#error can't find value of enum {enumType.Enum.CodeName}'";
                    }
                    else
                    {
                        // Embedded double quotes are doubled and the whole value wrapped in them:
                        // say "hi" becomes "say ""hi""".
                        return '\"' + ls.Replace("\"", "\"\"") + '\"';

                    }

                case DateTime time:
                    // A value at exactly midnight shows only the short date ("d"); any other time
                    // uses "G", date plus long time. Both follow the current culture.
                    return time.TimeOfDay == TimeSpan.Zero 
                           ? time.ToString("d") 
                           : time.ToString("G");

                case double i:
                    // The current culture sets the decimal separator, so 1.5 may appear as 1,5.
                    return i.ToString(CultureInfo.CurrentCulture);

                case decimal i:
                    return i.ToString(CultureInfo.CurrentCulture);

                case float i:
                    return i.ToString(CultureInfo.CurrentCulture);

                case bool b:
                    return b ? HumanExpressionResources.True : HumanExpressionResources.False;

                case null:
                    return HumanExpressionResources.Null;
                    
                default:
                    // Other types, integers for example, fall back to their own ToString.
                    return value.ToString();
            }
        }
        
        protected override string ResolveOperation(FilterOperator op, bool supportsCaseSensitivity, bool isCaseSensitive, ExpressionOperand leftOperand, ExpressionOperand rightOperand)
        {
            string? caseSensitiveSign = supportsCaseSensitivity
                                      ? isCaseSensitive
                                        ? HumanExpressionResources.CaseSensitiveSign
                                        : HumanExpressionResources.CaseInsensitiveSign
                                      : null;

            // The doubled braces survive as {0} and {1}, which are the operand slots. IsEqualTo
            // with case sensitivity supported but off gives "{0} IsEqualTo<insensitive sign> {1}";
            // a null sign formats as empty.
            return string.Format("{{0}} {0}{1} {{1}}", op, caseSensitiveSign);
        }

        protected override string ResolveSetOperator(FilterCompositionLogicalOperator op)
        {
            // The spaces around each word keep the joined parts apart; any other operator value
            // throws.
            return op switch
            {
                FilterCompositionLogicalOperator.And => $" {HumanExpressionResources.And} ",
                FilterCompositionLogicalOperator.Or => $" {HumanExpressionResources.Or} ",
                _ => throw new ArgumentOutOfRangeException(nameof(op))
            };
        }

    }
}
