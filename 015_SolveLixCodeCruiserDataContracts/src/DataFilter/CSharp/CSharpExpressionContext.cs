/*
 * Turns the base class's constant text into C# literal syntax by adding a prefix or suffix that
 * depends on the constant's runtime type. Values of any other type are left as the base produced
 * them.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter.CSharp
{
    public sealed class CSharpExpressionContext : CSharpLikeExpressionContext
    {
        public CSharpExpressionContext(Func<string, ExpressionLink> leftHandler, Func<string, ExpressionLink>? rightLinkHandler = null) 
            : base(leftHandler, rightLinkHandler)
        {
        }

        protected override ExpressionOperand HandleConstValue(DataTypeDescriptor descriptor, IDataTypeManager typesManager, object? value, bool isSupportCaseSensitivity, bool isCaseSensitive)
        {
            var result = base.HandleConstValue(descriptor, typesManager, value, isSupportCaseSensitivity, isCaseSensitive);

            switch (value)
            {
                case string _:
                    // The base class writes strings with their inner quotes doubled, so the @
                    // prefix makes them valid verbatim literals; for example, a"b becomes @"a""b".
                    // Enum values are already written as Enum.Member and stay bare.
                    return descriptor.Type.IsEnum() ? result : new ExpressionOperand(result.RawValue, "@" + result.Result);
                case DateTime _:
                    // The base gives DateTime(y,m,d) or the six-argument form, and prefixing new
                    // turns that into a constructor call.
                    return new ExpressionOperand(result.RawValue, "new " + result.Result);
                case double _:
                    // The suffixes d, m and f fix the literal's type; for example, the decimal 2.5
                    // becomes 2.5m.
                    return new ExpressionOperand(result.RawValue, result.Result + "d");
                case decimal _:
                    return new ExpressionOperand(result.RawValue, result.Result + "m");
                case float _:
                    return new ExpressionOperand(result.RawValue, result.Result + "f");
                default:
                    return result;
            }
        }
    }
}
