/*
 * A typed validator whose TInput is contravariant, so a validator for a base type also accepts
 * derived types.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.Validation.Generic
{
    public interface ICustomValidator<in TInput> : ICustomValidator 
    {
        IEnumerable<CustomValidationFailure> ValidateInstance(TInput instance);
    }
}
