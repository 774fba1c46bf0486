/*
 * Adapts FluentValidation's AbstractValidator to the project's validator contracts. It converts
 * each validation error into a CustomValidationFailure and reports which input type a validator
 * handles. Subclasses supply the severity through Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.Services.Contracts.Validation.Generic;
using SolveLix.CodeCruiser.Services.Validation.Properties;
namespace SolveLix.CodeCruiser.Services.Validation.Common
{
    public abstract class CustomValidator<TInput> : AbstractValidator<TInput>, ICustomValidator<TInput>, ICustomValidator
    {
        public abstract ValidationType Type { get; }
        /// <summary>
        /// A null instance is not validated. It returns the shared single-failure array with a null
        /// property name. Otherwise it runs the rules and maps each error's property name and
        /// message.
        /// </summary>
        public IEnumerable<CustomValidationFailure> ValidateInstance(TInput instance) => instance is null
            ? CustomValidatorConstants.NullValidationFailures
            : from e in Validate(instance).Errors select new CustomValidationFailure(e.PropertyName, e.ErrorMessage);
        /// <summary>
        /// The cast throws when the object is not a TInput.
        /// </summary>
        public IEnumerable<CustomValidationFailure> ValidateInstance(object instance) => ValidateInstance((TInput)instance);
        public bool IsValidatorFor<T>() => IsValidatorFor(typeof(T));
        /// <summary>
        /// Matches the exact type only, so a subclass of TInput or an interface it implements
        /// returns false.
        /// </summary>
        public bool IsValidatorFor(Type type) => type == typeof(TInput);
    }
    internal static class CustomValidatorConstants
    {
        public static readonly CustomValidationFailure[] NullValidationFailures = new CustomValidationFailure[] { new CustomValidationFailure(null, ValidationMessageResources.Solution_InconsistentState) };
    }
}
