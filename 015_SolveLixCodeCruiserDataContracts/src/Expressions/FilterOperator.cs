/*
 * Filter comparison operators, implicitly numbered 0 to 15 in declared order, so IsLessThan is the
 * default and reordering changes every value.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public enum FilterOperator
    {
        IsLessThan,
        IsLessThanOrEqualTo,
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThanOrEqualTo,
        IsGreaterThan,
        StartsWith,
        EndsWith,
        Contains,
        DoesNotContain,
        IsContainedIn,
        IsNotContainedIn,
        IsNull,
        IsNotNull,
        IsEmpty,
        IsNotEmpty,
    }
}
