/*
 * Classifies filter operators. The four null and empty checks take no value and ignore case
 * sensitivity, so the two methods return opposite answers for every operator.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public static class FilterOperatorExtensions
    {
        /// <summary>
        /// Unary operators test only the member, so their filters need no value.
        /// </summary>
        public static bool IsUnaryOperator(this FilterOperator filterOperator)
        {
            switch (filterOperator)
            {
                case FilterOperator.IsNull:
                case FilterOperator.IsEmpty:
                case FilterOperator.IsNotNull:
                case FilterOperator.IsNotEmpty:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Null and empty checks do not compare text, so case sensitivity cannot affect them; every
        /// other operator is treated as affected.
        /// </summary>
        public static bool IsCaseSensitiveAware(this FilterOperator filterOperator)
        {
            switch (filterOperator)
            {
                case FilterOperator.IsNull:
                case FilterOperator.IsEmpty:
                case FilterOperator.IsNotNull:
                case FilterOperator.IsNotEmpty:
                    return false;
                default:
                    return true;
            }
        }
    }
}
