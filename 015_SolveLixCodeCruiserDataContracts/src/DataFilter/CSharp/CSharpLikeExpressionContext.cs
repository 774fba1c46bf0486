/*
 * Shared base for C#-style filter expression contexts. It turns filter constants, comparison
 * operators and And/Or composition into C# source text. HandleConstValue pairs each raw constant
 * with the text HandleConst renders for it. ResolveOperation returns a pattern with {0} for the
 * left operand and {1} for the right, and ResolveSetOperator gives the joiner placed between
 * filters. Case-insensitive matching is split across two places: HandleConst uppercases string
 * constants and ResolveOperation uppercases the member side, so both sides compare in upper case.
 */
using System;
using System.Globalization;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter.CSharp
{
    public abstract class CSharpLikeExpressionContext : ExpressionContext
    {
        protected CSharpLikeExpressionContext(Func<string, ExpressionLink> leftHandler, Func<string, ExpressionLink>? rightLinkHandler = null) : base(leftHandler, rightLinkHandler)
        {
        }

        protected override ExpressionOperand HandleConstValue(DataTypeDescriptor descriptor, IDataTypeManager typesManager, object? value, bool isSupportCaseSensitivity, bool isCaseSensitive)
        {
            return new ExpressionOperand(value, HandleConst(descriptor, typesManager, value, isSupportCaseSensitivity, isCaseSensitive));
        }

        private static string HandleConst(DataTypeDescriptor descriptor, IDataTypeManager typesManager, 
            object? value, bool isSupportCaseSensitivity, bool isCaseSensitive)
        {
            // Enum-typed strings are looked up by ConstantValue and written as
            // EnumCodeName.MemberCodeName, or as an #error marker naming the enum when no value
            // matches. Other strings are quoted with their inner quotes doubled; for example, a"b
            // becomes "a""b".
            string HandleStringConstant(string val)
            {
                if (descriptor.Type is EnumDataType eDataType)
                {
                    var enumConstantValue = val;
                    var constValue = eDataType.Enum.Values.FirstOrDefault(by => by.ConstantValue == enumConstantValue);

                    if (constValue != null)
                    {
                        return $"{eDataType.Enum.CodeName}.{constValue.CodeName}";
                    }
                    return $"#error can't find value of enum {eDataType.Enum.CodeName}";
                }
                var s = "\"" + val.Replace("\"", "\"\"") + "\"";
                // The whole quoted literal is uppercased only when case sensitivity is supported
                // but turned off; for example, "ab" becomes "AB". This matches the ToUpper() calls
                // that ResolveOperation applies to the member side.
                if (isSupportCaseSensitivity && !isCaseSensitive)
                {
                    return s.ToUpperInvariant();
                }
                return s;
            }

            string str;
            switch (value)
            {
                case string val:
                    str = HandleStringConstant(val);
                    break;

                case DateTime dt:
                    // Values at midnight use the three-argument date form. Any other time adds
                    // hour, minute and second, and fractions of a second are not written.
                    str = dt.TimeOfDay == TimeSpan.Zero
                        ? $"DateTime({dt.Year},{dt.Month},{dt.Day})"
                        : $"DateTime({dt.Year},{dt.Month},{dt.Day},{dt.Hour},{dt.Minute},{dt.Second})";
                    break;

                case bool b:
                    // Lowercase literals are written explicitly because bool.ToString gives True
                    // and False.
                    str = b ? "true" : "false";
                    break;

                case double d:
                    // Invariant culture keeps the decimal separator a dot whatever the current
                    // culture is, so 1.5 is never written as 1,5.
                    str = d.ToString(CultureInfo.InvariantCulture);
                    break;

                case decimal m:
                    str = m.ToString(CultureInfo.InvariantCulture);
                    break;

                case float f:
                    str = f.ToString(CultureInfo.InvariantCulture);
                    break;

                case null:
                    // A null for a non-nullable value type becomes default(TypeName), since null
                    // cannot be assigned to that type. Nullable and reference types get null.
                    str = descriptor.Type.IsValueType(typesManager) && descriptor.Handle.IsNullable == false
                        ? $"default({descriptor.Type.GetCodeName(typesManager)})"
                        : "null";
                    break;

                default:
                    str = value.ToString();
                    break;
            }
            return str;
        }

        /// <summary>
        /// Each case returns a pattern rather than final text: {0} stands for the left operand and
        /// {1} for the right. The null and empty checks use only {0}. Any operator not listed
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        protected override string ResolveOperation(FilterOperator op, bool supportsCaseSensitivity, bool isCaseSensitive, ExpressionOperand leftOperand, ExpressionOperand rightOperand)
        {
            string str;
            switch (op)
            {
                case FilterOperator.IsLessThan:
                    str = "{0} < {1}";
                    break;

                case FilterOperator.IsLessThanOrEqualTo:
                    str = "{0} <= {1}";
                    break;

                case FilterOperator.IsEqualTo:
                    // Case-insensitive equality uses string.Compare with ignoreCase set to true in
                    // place of ==, and this returns 0 for strings that differ only in case.
                    str = supportsCaseSensitivity == false || isCaseSensitive ? "{0} == {1}" : "(string.Compare({0}, {1}, true) == 0)";
                    break;

                case FilterOperator.IsNotEqualTo:
                    str = supportsCaseSensitivity == false || isCaseSensitive ? "{0} != {1}" : "(string.Compare({0}, {1}, true) != 0)";
                    break;

                case FilterOperator.IsGreaterThanOrEqualTo:
                    str = "{0} >= {1}";
                    break;

                case FilterOperator.IsGreaterThan:
                    str = "{0} > {1}";
                    break;

                case FilterOperator.IsNull:
                    str = "{0} == null";
                    break;

                case FilterOperator.IsNotNull:
                    str = "{0} != null";
                    break;

                case FilterOperator.IsEmpty:
                    str = "string.IsNullOrEmpty({0})";
                    break;

                case FilterOperator.IsNotEmpty:
                    str = "!string.IsNullOrEmpty({0})";
                    break;

                case FilterOperator.StartsWith:
                    // The text-search operators check the member for null first. In
                    // case-insensitive mode only {0} gets ToUpper(), because a constant on the
                    // right already arrives uppercased from HandleConst.
                    str = supportsCaseSensitivity == false || isCaseSensitive ? "({0} != null && {0}.StartsWith({1}))" : "({0} != null && {0}.ToUpper().StartsWith({1}))";
                    break;

                case FilterOperator.EndsWith:
                    str = supportsCaseSensitivity == false || isCaseSensitive ? "({0} != null && {0}.EndsWith({1}))" : "({0} != null && {0}.ToUpper().EndsWith({1}))";
                    break;

                case FilterOperator.Contains:
                    str = supportsCaseSensitivity == false || isCaseSensitive ? "({0} != null && {0}.Contains({1}))" : "({0} != null && {0}.ToUpper().Contains({1}))";
                    break;

                case FilterOperator.DoesNotContain:
                    // Negated searches treat a null member as a match, so a null field passes
                    // DoesNotContain.
                    str = supportsCaseSensitivity == false || isCaseSensitive ? "({0} == null || !{0}.Contains({1}))" : "({0} == null || !{0}.ToUpper().Contains({1}))";
                    break;

                case FilterOperator.IsContainedIn:
                    // IsContainedIn reverses the roles: the left operand is searched for inside
                    // the right one, and in case-insensitive mode it is the left operand that gets
                    // uppercased.
                    str = supportsCaseSensitivity == false || isCaseSensitive ? "({0} != null && {1}.Contains({0}))" : "({0} != null && {1}.Contains({0}.ToUpper()))";
                    break;

                case FilterOperator.IsNotContainedIn:
                    str = supportsCaseSensitivity == false || isCaseSensitive ? "({0} == null || !{1}.Contains({0}))" : "({0} == null || !{1}.Contains({0}.ToUpper()))";
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(op));
            }
            return str;
        }

        /// <summary>
        /// The separators carry spaces on both sides, so joined filters read as a &amp;&amp; b.
        /// Operators other than And and Or throw.
        /// </summary>
        protected override string ResolveSetOperator(FilterCompositionLogicalOperator op)
        {
            string str;
            switch (op)
            {
                case FilterCompositionLogicalOperator.And:
                    str = " && ";
                    break;

                case FilterCompositionLogicalOperator.Or:
                    str = " || ";
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(op));
            }
            return str;
        }
    }
}
