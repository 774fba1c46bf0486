/*
 * Property attribute that builds a ConditionEMailRegexValidator from its message template, Negated
 * flag and Condition, passing an empty tag.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  public class ConditionEmailRegexValidatorAttribute : AbstractValueValidatorAttribute
  {
    #region Methods

    protected override Validator DoCreateValidator(Type targetType)
    {
      return new ConditionEMailRegexValidator(MessageTemplate, string.Empty, Negated, Condition);
    }

    #endregion
  }
}
