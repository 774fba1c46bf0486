/*
 * Converts FilterOperator values to text tokens and, for the word-based scheme, back again.
 * MathFilterOperatorNames emits symbol tokens such as "<=" or "!contain" and cannot parse them.
 * NameFilterOperatorNames emits word tokens such as "less_or_equal", parses them back, and carries
 * a case-sensitivity flag as a "_cs" suffix. Json exposes a shared word-based instance, so a token
 * from its GetOpName resolves through its ResolveOpName to the same operator.
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.OperatorNames
{
    public abstract class FilterOperatorNames 
    {
        /// <summary>
        /// Built once by the static initializer and shared by every caller; the instance has no
        /// fields that change.
        /// </summary>
        public static FilterOperatorNames Json { get; } = new NameFilterOperatorNames();

        /// <summary>
        /// The null default applies only when the call goes through a FilterOperatorNames
        /// reference. The overrides declare no default, so a call through a derived-type reference
        /// must pass the flag. Both overrides throw ArgumentOutOfRangeException for an enum value
        /// they do not list.
        /// </summary>
        public abstract string GetOpName(FilterOperator value, bool? isCaseSensitive = null);

        /// <summary>
        /// In NameFilterOperatorNames the flag is true when the token carried the case-sensitive
        /// suffix and null otherwise; it is never false there.
        /// </summary>
        public abstract (FilterOperator op, bool? cs) ResolveOpName(string opName);
    }

    public sealed class MathFilterOperatorNames : FilterOperatorNames
    {
        /// <summary>
        /// The case-sensitivity argument is ignored, so true and null give the same symbol.
        /// </summary>
        public override string GetOpName(FilterOperator value, bool? isCaseSensetive)
        {
            switch (value)
            {
                case FilterOperator.IsLessThan:
                    return "<";
                case FilterOperator.IsLessThanOrEqualTo:
                    return "<=";
                case FilterOperator.IsEqualTo:
                    return "==";
                case FilterOperator.IsNotEqualTo:
                    return "!=";
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return ">=";
                case FilterOperator.IsGreaterThan:
                    return ">";
                case FilterOperator.StartsWith:
                    return "start_with";
                case FilterOperator.EndsWith:
                    return "end_with";
                case FilterOperator.Contains:
                    return "contain";
                case FilterOperator.DoesNotContain:
                    return "!contain";
                case FilterOperator.IsContainedIn:
                    return "in";
                case FilterOperator.IsNotContainedIn:
                    return "!in";
                case FilterOperator.IsNull:
                    return "is_null";
                case FilterOperator.IsNotNull:
                    return "!is_null";
                case FilterOperator.IsEmpty:
                    return "is_empty";
                case FilterOperator.IsNotEmpty:
                    return "!is_empty";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Symbol tokens are not parsed back; every call throws NotSupportedException.
        /// </summary>
        public override (FilterOperator, bool?) ResolveOpName(string opName)
        {
            throw new NotSupportedException();
        }
    }

    public sealed class NameFilterOperatorNames : FilterOperatorNames
    {
        /// <summary>
        /// Suffix that carries isCaseSensitive == true. ResolveOpName matches it after
        /// lower-casing, so "_CS" is accepted too.
        /// </summary>
        private const string CaseSensetivePostfix = "_cs";

        public override string GetOpName(FilterOperator value, bool? isCaseSensitive)
        {
            // Only true adds the suffix. False and null both give the bare token, so ResolveOpName
            // reports null for either. Example: (IsNotEqualTo, true) gives "not_equal_cs", while
            // (IsNotEqualTo, false) gives "not_equal".
            return GetOpName(value) + (isCaseSensitive == true ? CaseSensetivePostfix : null);
        }


        public override (FilterOperator, bool?) ResolveOpName(string opName)
        {
            bool? isCaseSensetive = null;
            // Lower-casing and trimming make the match ignore case and surrounding spaces.
            // Example: " Less_Or_Equal_CS " resolves to (IsLessThanOrEqualTo, true). A null opName
            // throws NullReferenceException here.
            var name = opName.ToLowerInvariant().Trim();
            if (name.EndsWith(CaseSensetivePostfix))
            {
                isCaseSensetive = true;
                name = name.Substring(0, name.Length - CaseSensetivePostfix.Length);
            }
            return (ResolveOp(name), isCaseSensetive);
        }

        /// <summary>
        /// Negations use "not_" or "is_not_". Each token here must match a case in ResolveOp, or
        /// round trips through Json throw.
        /// </summary>
        private static string GetOpName(FilterOperator value)
        {
            switch (value)
            {
                case FilterOperator.IsLessThan:
                    return "less";
                case FilterOperator.IsLessThanOrEqualTo:
                    return "less_or_equal";
                case FilterOperator.IsEqualTo:
                    return "equal";
                case FilterOperator.IsNotEqualTo:
                    return "not_equal";
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return "greater_or_equal";
                case FilterOperator.IsGreaterThan:
                    return "greater";
                case FilterOperator.StartsWith:
                    return "start_with";
                case FilterOperator.EndsWith:
                    return "end_with";
                case FilterOperator.Contains:
                    return "contain";
                case FilterOperator.DoesNotContain:
                    return "not_contain";
                case FilterOperator.IsContainedIn:
                    return "in";
                case FilterOperator.IsNotContainedIn:
                    return "not_in";
                case FilterOperator.IsNull:
                    return "is_null";
                case FilterOperator.IsNotNull:
                    return "is_not_null";
                case FilterOperator.IsEmpty:
                    return "is_empty";
                case FilterOperator.IsNotEmpty:
                    return "is_not_empty";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Inverse of the private GetOpName for the token after any suffix is removed. An unknown
        /// token throws ArgumentOutOfRangeException carrying that stripped name.
        /// </summary>
        private static FilterOperator ResolveOp(string name)
        {
            switch (name)
            {
                case "less":
                    return FilterOperator.IsLessThan;
                case "less_or_equal":
                    return FilterOperator.IsLessThanOrEqualTo;
                case "equal":
                    return FilterOperator.IsEqualTo;
                case "not_equal":
                    return FilterOperator.IsNotEqualTo;
                case "greater_or_equal":
                    return FilterOperator.IsGreaterThanOrEqualTo;
                case "greater":
                    return FilterOperator.IsGreaterThan;
                case "start_with":
                    return FilterOperator.StartsWith;
                case "end_with":
                    return FilterOperator.EndsWith;
                case "contain":
                    return FilterOperator.Contains;
                case "not_contain":
                    return FilterOperator.DoesNotContain;
                case "in":
                    return FilterOperator.IsContainedIn;
                case "not_in":
                    return FilterOperator.IsNotContainedIn;
                case "is_null":
                    return FilterOperator.IsNull;
                case "is_not_null":
                    return FilterOperator.IsNotNull;
                case "is_empty":
                    return FilterOperator.IsEmpty;
                case "is_not_empty":
                    return FilterOperator.IsNotEmpty;
                default:
                    throw new ArgumentOutOfRangeException(nameof(name), name, null);
            }
        }
    }
}
