/*
 * Maximum-length validator that accepts empty values and checks length only when the condition
 * holds. EmptyOrStringLengthValidatorAttribute supplies the upper bound, message template, Negated
 * flag and Condition.
 */
using System;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.Properties;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  internal sealed class EmptyOrStringLengthValidator : StringLengthValidator, IConditionalAttribute
  {
    #region Fields

    /// <summary>
    /// Copy of the upper bound, kept so the default message can insert it into the
    /// Resources.ValueIsTooLong format.
    /// </summary>
    private readonly int _upperBound;

    #endregion

    #region Constructors

    /// <summary>
    /// The lower bound is ignored and the upper bound is inclusive: with upperBound 10, a
    /// 10-character value passes and an 11-character one fails.
    /// </summary>
    public EmptyOrStringLengthValidator(int upperBound, string messageTemplate, bool negated, string condition) :
      base(0, RangeBoundaryType.Ignore, upperBound, RangeBoundaryType.Inclusive, messageTemplate, negated)
    {
      _upperBound = upperBound;
      Condition = condition;
    }

    #endregion

    #region Properties

    protected override string DefaultNonNegatedMessageTemplate
    {
      get
      {
        return string.Format(Resources.ValueIsTooLong, _upperBound);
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
      // Null converts to an empty string and passes, as does ""; the base still receives the
      // original object, not the converted text.
      if (string.IsNullOrEmpty(Convert.ToString(objectToValidate)))
      {
        return;
      }

      if (!this.CheckCondition(currentTarget))
      {
        return;
      }

      base.DoValidate(objectToValidate, currentTarget, key, validationResults);
    }

    #endregion
  }
}
