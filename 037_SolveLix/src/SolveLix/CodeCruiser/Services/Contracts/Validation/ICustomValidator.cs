/*
 * A validator reports which types it handles, carries a ValidationType and yields failures for an
 * object instance.
 */
using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.Validation
{
    public interface ICustomValidator
    {
        IEnumerable<CustomValidationFailure> ValidateInstance(object instance);
        bool IsValidatorFor(Type type);
        ValidationType Type { get; }
    }
}
