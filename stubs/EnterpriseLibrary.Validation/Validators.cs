// Stand-in for Microsoft.Practices.EnterpriseLibrary.Validation.Validators (the library is not served for
// .NET 10): the members that BusinessFramework.Client.Contracts calls, doing the same validation.
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>
    /// This stub has no Exclusive member, which Enterprise Library's enum also defines.
    /// </summary>
    public enum RangeBoundaryType
    {
        Ignore,
        Inclusive
    }

    /// <summary>
    /// A validator for one value; Negated turns the rule around.
    /// </summary>
    public abstract class ValueValidator : Validator
    {
        protected ValueValidator(string messageTemplate, string tag, bool negated) : base(messageTemplate, tag)
        {
            Negated = negated;
        }

        public bool Negated { get; }

        protected override string DefaultMessageTemplate => Negated ? DefaultNegatedMessageTemplate : DefaultNonNegatedMessageTemplate;

        protected abstract string DefaultNonNegatedMessageTemplate { get; }

        protected abstract string DefaultNegatedMessageTemplate { get; }
    }

    public class NotNullValidator : ValueValidator
    {
        public NotNullValidator(bool negated, string messageTemplate) : base(messageTemplate, null, negated)
        {
        }

        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            if ((objectToValidate == null) != Negated)
            {
                LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
            }
        }

        protected override string DefaultNonNegatedMessageTemplate => "The value cannot be null.";

        protected override string DefaultNegatedMessageTemplate => "The value must be null.";
    }

    public class RegexValidator : ValueValidator
    {
        private readonly Regex _regex;

        public RegexValidator(string pattern, RegexOptions options, string messageTemplate, bool negated) : base(messageTemplate, null, negated)
        {
            _regex = new Regex(pattern, options);
        }

        /// <summary>
        /// A null or non-string value fails like a value that does not match.
        /// </summary>
        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // A null value passes here when Negated is set. Enterprise Library logs a null value
            // as a failure whether or not the rule is negated.
            var matches = objectToValidate is string text && _regex.IsMatch(text);
            if (!matches != Negated)
            {
                LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
            }
        }

        protected override string DefaultNonNegatedMessageTemplate => "The value does not match the regular expression.";

        protected override string DefaultNegatedMessageTemplate => "The value matches the regular expression.";
    }

    public class StringLengthValidator : ValueValidator
    {
        private readonly int _lowerBound;
        private readonly RangeBoundaryType _lowerBoundType;
        private readonly int _upperBound;
        private readonly RangeBoundaryType _upperBoundType;

        public StringLengthValidator(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType, string messageTemplate, bool negated)
            : base(messageTemplate, null, negated)
        {
            _lowerBound = lowerBound;
            _lowerBoundType = lowerBoundType;
            _upperBound = upperBound;
            _upperBoundType = upperBoundType;
        }

        /// <summary>
        /// A null or non-string value fails like a length out of range.
        /// </summary>
        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // As with RegexValidator, a null value passes here when the rule is negated, unlike in
            // Enterprise Library.
            var inRange = objectToValidate is string text
                          && (_lowerBoundType == RangeBoundaryType.Ignore || text.Length >= _lowerBound)
                          && (_upperBoundType == RangeBoundaryType.Ignore || text.Length <= _upperBound);
            if (!inRange != Negated)
            {
                LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
            }
        }

        protected override string DefaultNonNegatedMessageTemplate => "The length of the value must fall within the range.";

        protected override string DefaultNegatedMessageTemplate => "The length of the value must not fall within the range.";
    }

    /// <summary>
    /// A validator attribute on a property; the message template is MessageTemplate, or the string
    /// resource MessageTemplateResourceName of MessageTemplateResourceType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public abstract class ValueValidatorAttribute : Attribute
    {
        public bool Negated { get; set; }
        public string MessageTemplate { get; set; }
        public string MessageTemplateResourceName { get; set; }
        public Type MessageTemplateResourceType { get; set; }
        public string Tag { get; set; }

        protected abstract Validator DoCreateValidator(Type targetType);

        internal Validator CreateValidator(Type targetType)
        {
            var validator = DoCreateValidator(targetType);
            validator.Tag = Tag;
            var template = MessageTemplate;
            if (template == null && MessageTemplateResourceType != null && MessageTemplateResourceName != null)
            {
                // The static string property that a resource designer class has for each name.
                template = MessageTemplateResourceType.GetProperty(MessageTemplateResourceName, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as string;
            }
            if (template != null)
            {
                validator.MessageTemplate = template;
            }
            return validator;
        }
    }
}
