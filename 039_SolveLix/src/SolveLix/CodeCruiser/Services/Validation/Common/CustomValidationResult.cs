/*
 * Wraps a FluentValidation result by copying each error's property name and message into
 * CustomValidationFailure objects once, at construction. Later reads of Errors see that copy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using FluentValidation.Results;
using SolveLix.CodeCruiser.Services.Contracts.Validation;

namespace SolveLix.CodeCruiser.Services.Validation.Common
{
    internal sealed class CustomValidationResult : ICustomValidationResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ValidationResult _result;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IList<ICustomValidationFailure> _failures = new List<ICustomValidationFailure>();



        public CustomValidationResult(ValidationResult result)
        {
            _result = result;

            // A null result is allowed: no failures are copied, and IsValid reports false.
            if (_result == null)
                return;

            foreach (var f in _result.Errors)
                _failures.Add(new CustomValidationFailure(f.PropertyName, f.ErrorMessage));
        }



        public bool IsValid
        {
            [DebuggerStepThrough]
            get { return _result != null && _result.IsValid; }
        }

        /// <summary>
        /// Each call returns a new read-only wrapper over the same list, so callers cannot add or
        /// remove failures.
        /// </summary>
        public IReadOnlyList<ICustomValidationFailure> Errors
        {
            [DebuggerStepThrough]
            get { return new ReadOnlyCollection<ICustomValidationFailure>(_failures); }
        }
    }
}
