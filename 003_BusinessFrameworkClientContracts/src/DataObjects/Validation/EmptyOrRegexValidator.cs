/*
 * Case-insensitive regex validator that lets empty values through and applies the pattern only
 * when the condition holds. EmptyOrRegexValidatorAttribute creates it from its pattern, message
 * template, Negated flag and Condition.
 */
using System;
using System.Text.RegularExpressions;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  internal sealed class EmptyOrRegexValidator : RegexValidator, IConditionalAttribute
  {
    #region Constructors

    public EmptyOrRegexValidator(string pattern, string messageTemplate, bool negated, string condition) :
      base(pattern, RegexOptions.IgnoreCase, messageTemplate, negated)
    {
      Condition = condition;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Both default templates are the same fixed English text, so negation does not change the
    /// default message.
    /// </summary>
    protected override string DefaultNonNegatedMessageTemplate
    {
      get
      {
        return "This field is not in the valid format.";
      }
    }

    protected override string DefaultNegatedMessageTemplate
    {
      get
      {
        return "This field is not in the valid format.";
      }
    }

    public string Condition { get; private set; }

    bool IConditionalAttribute.Negated
    {
      get
      {
        return Negated;
      }
    }

    #endregion

    #region Methods

    public override void DoValidate(
      object objectToValidate,
      object currentTarget,
      string key,
      ValidationResults validationResults)
    {
      // Convert.ToString turns null into an empty string, so null and "" both pass before the
      // condition is evaluated.
      if (string.IsNullOrEmpty(Convert.ToString(objectToValidate)))
      {
        return;
      }

      // When the condition is false, the value is accepted unchecked; otherwise the base
      // RegexValidator does the match and logs any failure.
      if (!this.CheckCondition(currentTarget))
      {
        return;
      }

      base.DoValidate(objectToValidate, currentTarget, key, validationResults);
    }

    #endregion
  }
}
