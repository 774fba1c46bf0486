/*
 * Property attribute for a maximum length that skips empty values. DoCreateValidator turns
 * UpperBound, the message template, Negated and Condition into an EmptyOrStringLengthValidator.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class EmptyOrStringLengthValidatorAttribute : AbstractValueValidatorAttribute
  {
    #region Constructors

    public EmptyOrStringLengthValidatorAttribute(int upperBound)
    {
      UpperBound = upperBound;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Set once by the constructor; it becomes the inclusive maximum length.
    /// </summary>
    public int UpperBound { get; private set; }

    #endregion

    #region Methods

    protected override Validator DoCreateValidator(Type targetType)
    {
      return new EmptyOrStringLengthValidator(UpperBound, MessageTemplate, Negated, Condition);
    }

    #endregion
  }
}
