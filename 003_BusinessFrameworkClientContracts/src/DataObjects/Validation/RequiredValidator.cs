/*
 * Checks that a property has a value when its condition holds. Empty strings and empty lists are
 * reported here directly. Value types other than bool that equal what ReflectionHelper.GetDefault
 * returns for their type are turned into null. Everything else goes to the base NotNullValidator.
 * RequiredValidatorAttribute creates this validator.
 */
using System;
using System.Collections;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Utils;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;


namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  internal sealed class RequiredValidator : NotNullValidator, IConditionalAttribute
  {
    #region Constructors

    public RequiredValidator(string messageTemplate, bool negated, string condition = null) :
      base(negated, messageTemplate)
    {
      Condition = condition;
    }

    #endregion

    #region Properties

    protected override string DefaultNonNegatedMessageTemplate
    {
      get
      {
        return "Value is required";
      }
    }

    protected override string DefaultNegatedMessageTemplate
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    public string Condition { get; private set; }

    #endregion

    #region Methods

    public override void DoValidate(
      object objectToValidate,
      object currentTarget,
      string key,
      ValidationResults validationResults)
    {
      // The condition is checked first, so a false condition accepts even a null value.
      if (!this.CheckCondition(currentTarget))
      {
        return;
      }

      if (objectToValidate != null)
      {
        objectToValidate = HandleValue(objectToValidate);
      }

      // An empty string, or an IList with Count 0, counts as missing. The message is logged here
      // and the base check is skipped, because these values are not null.
      if ((objectToValidate is String && string.IsNullOrEmpty((string)objectToValidate))
          || (objectToValidate is IList && ((IList)objectToValidate).Count == 0))
      {
        LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
        return;
      }

      base.DoValidate(objectToValidate, currentTarget, key, validationResults);
    }

    bool IConditionalAttribute.Negated
    {
      get
      {
        return Negated;
      }
    }

    #endregion

    #region Non-Public Methods

    private object HandleValue(object val)
    {
      Type t = val.GetType();

      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
      {
        if (val.Equals(null))
        {
          return null;
        }

        t = t.GetGenericArguments()[0];
      }

      // bool is excluded, so false stays a supplied value. Other value types that match the
      // GetDefault result become null and then fail the base not-null check.
      if (t.IsValueType 
        && t != typeof(bool) 
        && val.Equals(ReflectionHelper.GetDefault(t)))
        return null;
      return val;
    }
    #endregion
  }
}
