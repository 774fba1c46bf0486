/*
 * Validator for fields that must be unique, created by UniqueFieldValidatorAttribute with its
 * message template, tag, case-sensitivity flag and Condition. Its DoValidate stops for null or
 * empty-string values and when the condition is false. The default message comes from
 * Resources.ValueMustBeUnique.
 */
using System;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.Properties;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  public class UniqueFieldValidator : ValueValidator, IConditionalAttribute
  {
    #region Fields
    
    private readonly bool _caseSensitive;

    #endregion

    #region Constructors

    /// <summary>
    /// The base is always given false for negated, whatever the attribute's Negated flag is.
    /// </summary>
    public UniqueFieldValidator(string messageTemplate, string tag, bool caseSensitive, string condition) :
      base(messageTemplate, tag, false)
    {
      _caseSensitive = caseSensitive;
      Condition = condition;
    }

    #endregion

    #region Properties

    protected override string DefaultNonNegatedMessageTemplate
    {
      get
      {
        return Resources.ValueMustBeUnique;
      }
    }

    protected override string DefaultNegatedMessageTemplate
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Property name (field name of <see cref="IDataObject"/> instance.
    /// Validation condition from current state of this property.
    /// </summary>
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
      var stringValue = objectToValidate as string;
      // Only strings are tested for emptiness: a non-string value gives null from the as cast,
      // which is not string.Empty, so it goes on to the condition check.
      if (objectToValidate == null || stringValue == string.Empty)
      {
        return;
      }

      if (!this.CheckCondition(currentTarget))
      {
        return;
      }
    }

    #endregion
  }
}
