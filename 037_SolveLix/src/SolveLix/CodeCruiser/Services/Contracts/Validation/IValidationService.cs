/*
 * Validates a reference-type instance for one ValidationType and returns the failures as a
 * sequence.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.Validation
{
    public interface IValidationService
    {
        IEnumerable<CustomValidationFailure> Validate<TInstance>(TInstance instance, ValidationType type) where TInstance : class;
    }
}
