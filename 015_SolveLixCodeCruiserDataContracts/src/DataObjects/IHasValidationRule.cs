/*
 * Validation setup of a field: a HasValidation flag alongside separate required, unique and
 * regular-expression rules.
 */
using SolveLix.CodeCruiser.Data.Contracts.Validation;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    public interface IHasValidationRule
    {
        bool HasValidation { get; }

        PropertyValidationRule RequiredValidationRule { get; }

        PropertyValidationRule UniqueValidationRule { get; }

        PropertyRegexValidationRule RegexValidationRule { get; }
    }
}
