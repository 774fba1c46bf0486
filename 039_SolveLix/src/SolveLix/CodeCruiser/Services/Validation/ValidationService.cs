/*
 * Sends a validation request to the registered validator for the object's type and the requested
 * ValidationType, and caches that choice for each (type, validation type) pair; with no matching
 * validator it returns no failures.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using SolveLix.CodeCruiser.Services.Contracts.Validation;

namespace SolveLix.CodeCruiser.Services.Validation
{
    [DebuggerDisplay("Validation Container")]
    public sealed class ValidationService : IValidationService
    {
        private readonly ICustomValidator[] _validators;
        private readonly ConcurrentDictionary<(Type, ValidationType), ICustomValidator> _validatorCache = new ConcurrentDictionary<(Type, ValidationType), ICustomValidator>();

        public ValidationService(IEnumerable<ICustomValidator> validators)
        {
            _validators = validators.ToArray();
        }

        public IEnumerable<SolveLix.CodeCruiser.Services.Contracts.Validation.CustomValidationFailure> Validate<T>(T instance, ValidationType type) where T : class
        {
            // The lookup uses typeof(T), the compile-time type, so calling with a base or
            // interface type looks up that type, not the runtime type of the instance.
            var validator = GetValidator(typeof(T), type);

            return validator?.ValidateInstance(instance) ?? Array.Empty<CustomValidationFailure>();
        }

        private ICustomValidator GetValidator(Type type, ValidationType validationType)
        {
            // The first match wins, and the result is cached even when it is null because nothing
            // matched. Passing _validators as the factory argument avoids a closure. Example:
            // Validate<Screen>(s, t) keys the cache on (typeof(Screen), t).
            return _validatorCache.GetOrAdd((type, validationType), (o, v) =>
                v.FirstOrDefault(x => x.IsValidatorFor(o.Item1) && x.Type == o.Item2)
                , _validators);
        }
    }
}
