/*
 * Validates a string as one or more e-mail addresses separated by semicolons, and logs a failure
 * through the base ValueValidator when the whole value does not match. Null, empty and non-string
 * values pass without a result. ConditionEmailRegexValidatorAttribute creates it with the
 * attribute's message template, Negated flag and Condition.
 */
using System;
using System.Text.RegularExpressions;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.Properties;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  public class ConditionEMailRegexValidator : ValueValidator, IConditionalAttribute
  {
    #region Constants

    /// <summary>
    ///     Regex for one e-mail (without attachment "^")
    /// </summary>
    private const string MailRegex = "\\s*[\\d\\w][\\d\\w-_'\\.]*@[\\d\\w-_\\.]+\\.[\\w]{2,6}\\s*";

    /// <summary>
    ///     Regex for email group: email1;email2;...;emailk 
    ///     where k==1 by default.
    /// </summary>
    private const string Regex = "^(" + MailRegex + ";)*" + MailRegex + "$";

    #endregion

    #region Constructors

    /// <summary>
    /// The tag goes to the base validator, and Condition is kept for the IConditionalAttribute
    /// contract.
    /// </summary>
    public ConditionEMailRegexValidator(string messageTemplate, string tag, bool negated, string condition) :
      base(messageTemplate, tag, negated)
    {
      Condition = condition;
    }

    #endregion

    #region Methods

    public override void DoValidate(
      object objectToValidate,
      object currentTarget,
      string key,
      ValidationResults validationResults)
    {
      if (!this.CheckCondition(currentTarget)
          && String.IsNullOrEmpty(objectToValidate as string))
      {
        return;
      }

      // Non-string input gives null from the as cast, so it also leaves here without being
      // checked.
      if (String.IsNullOrEmpty(objectToValidate as string))
      {
        return;
      }

      if (!new Regex(Regex, RegexOptions.None).IsMatch(objectToValidate as string))
      {
        LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
      }
    }

    #endregion

    #region Properties

    protected override string DefaultNonNegatedMessageTemplate
    {
      get
      {
        return Resources.EmailAddressFormatInvalid;
      }
    }

    protected override string DefaultNegatedMessageTemplate
    {
      get
      {
        // A negated message template is not supported and throws if it is requested.
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Property name (field name of <see cref="IDataObject"/> instance. 
    /// Validation condition from current state of this property.
    /// </summary>
    public String Condition { get; private set; }

    bool IConditionalAttribute.Negated
    {
      get
      {
        return Negated;
      }
    }

    #endregion
  }
}
