// Stand-in for Microsoft.Practices.EnterpriseLibrary.Validation (the library is not served for .NET 10):
// the members that BusinessFramework.Client.Contracts calls, doing the same validation.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>
    /// One failed rule: the message and the key (property name) it belongs to.
    /// </summary>
    public sealed class ValidationResult
    {
        public ValidationResult(string message, object target, string key, string tag, Validator validator)
        {
            Message = message;
            Target = target;
            Key = key;
            Tag = tag;
            Validator = validator;
        }

        public string Message { get; }
        public object Target { get; }
        public string Key { get; }
        public string Tag { get; }
        public Validator Validator { get; }
    }

    public sealed class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> _results = new List<ValidationResult>();

        public bool IsValid => _results.Count == 0;

        public void AddResult(ValidationResult validationResult)
        {
            _results.Add(validationResult);
        }

        public IEnumerator<ValidationResult> GetEnumerator() => _results.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class Validator
    {
        protected Validator(string messageTemplate, string tag)
        {
            MessageTemplate = messageTemplate;
            Tag = tag;
        }

        /// <summary>
        /// The given template, or the validator's default when none was given.
        /// </summary>
        public string MessageTemplate
        {
            get => _messageTemplate ?? DefaultMessageTemplate;
            set => _messageTemplate = value;
        }
        private string _messageTemplate;

        public string Tag { get; set; }

        protected abstract string DefaultMessageTemplate { get; }

        public ValidationResults Validate(object target)
        {
            var results = new ValidationResults();
            DoValidate(target, target, null, results);
            return results;
        }

        public abstract void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults);

        protected void LogValidationResult(ValidationResults validationResults, string message, object target, string key)
        {
            validationResults.AddResult(new ValidationResult(message, target, key, Tag, this));
        }

        /// <summary>
        /// The template formatted with {0} = value, {1} = key, {2} = tag.
        /// </summary>
        protected virtual string GetMessage(object objectToValidate, string key)
        {
            return string.Format(CultureInfo.CurrentCulture, MessageTemplate ?? string.Empty, objectToValidate, key, Tag);
        }
    }

    public static class ValidationFactory
    {
        private static readonly ConcurrentDictionary<Type, Validator> Validators = new ConcurrentDictionary<Type, Validator>();

        /// <summary>
        /// Validator for the validator attributes on the public properties of the type; each value
        /// is validated with its property name as key.
        /// </summary>
        public static Validator CreateValidator(Type targetType)
        {
            // Only attributes on readable, non-indexed public properties are read here. Enterprise
            // Library also takes validators from attributed fields and parameterless methods,
            // self-validation and configuration.
            return Validators.GetOrAdd(targetType, type => new PropertiesValidator(
                type.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                    .SelectMany(p => Attribute.GetCustomAttributes(p, typeof(ValueValidatorAttribute), true)
                        .Cast<ValueValidatorAttribute>()
                        .Select(a => (p, a.CreateValidator(p.PropertyType))))
                    .ToArray()));
        }

        private sealed class PropertiesValidator : Validator
        {
            private readonly (System.Reflection.PropertyInfo Property, Validator Validator)[] _validators;

            public PropertiesValidator((System.Reflection.PropertyInfo, Validator)[] validators) : base(null, null)
            {
                _validators = validators;
            }

            protected override string DefaultMessageTemplate => null;

            public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
            {
                if (objectToValidate == null)
                    return;
                foreach (var (property, validator) in _validators)
                {
                    validator.DoValidate(property.GetValue(objectToValidate), objectToValidate, property.Name, validationResults);
                }
            }
        }
    }
}
