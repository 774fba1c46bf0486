/*
 * Adjusts the C#-like constant rendering of the base class for this context. Floats are wrapped in
 * a Single(...) call, and strings bound to an enum type are written as the matching enum value
 * itself rather than as a qualified member name. All other constants pass through unchanged.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter.CSharp
{
    public sealed class CSharpDynamicLinqExpressionContext : CSharpLikeExpressionContext
    {
        internal CSharpDynamicLinqExpressionContext(Func<string, ExpressionLink> leftHandler, Func<string, ExpressionLink>? rightLinkHandler = null) : base(leftHandler, rightLinkHandler)
        {
        }

        protected override ExpressionOperand HandleConstValue(DataTypeDescriptor descriptor, IDataTypeManager typesManager, object? value, bool isSupportCaseSensitivity, bool isCaseSensitive)
        {
            var result = base.HandleConstValue(descriptor, typesManager, value, isSupportCaseSensitivity, isCaseSensitive);

            // Looks the string up by ConstantValue among the enum's values and renders the match
            // through GetEnumValue. With no match, the text becomes an #error marker that names
            // the enum. The raw value from the base result is kept in both cases.
            ExpressionOperand HandleEnumValue(string val, EnumDataType enumType)
            {
                string enumConstantValue = val;
                var constValue = enumType.Enum.Values.FirstOrDefault(by => by.ConstantValue == enumConstantValue);

                string res = constValue == null ? $"#error can't find value of enum {enumType.Enum.CodeName}" : GetEnumValue((ConstantInputValue)(object)constValue.Value);
                return new ExpressionOperand(result.RawValue, res);
            }

            switch (value)
            {
                case float _:
                    // Example: the float 1.5 renders as 1.5 in the base class and becomes
                    // Single(1.5) here.
                    return new ExpressionOperand(result.RawValue,
                        $"Single({result.Result})");
                case string val when descriptor.Type is EnumDataType enumType:
                    return HandleEnumValue(val, enumType);
                default:
                    return result;
            }
        }

        /// <summary>
        /// Enum values of any data type other than String are written as their plain ToString text,
        /// without quotes.
        /// </summary>
        private static string GetEnumValue(ConstantInputValue value)
        {
            // String-backed enum values are quoted and every quote inside the value doubled, so A"B
            // turns into "A""B", the verbatim-string escape form.
            if (value.DataType.Guid == DataTypeGuids.String)
                return "\"" + value.Value?.ToString()?.Replace("\"", "\"\"") + "\"";

            return value.Value?.ToString();
        }
    }
}
