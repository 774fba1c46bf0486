/*
 * Lists validator kinds, with None as the zero default value.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Validation
{
    public enum ValidatorType
    {
        None = 0,
        Required = 1,
        Unique = 2,
        RegEx = 3
    }
}
