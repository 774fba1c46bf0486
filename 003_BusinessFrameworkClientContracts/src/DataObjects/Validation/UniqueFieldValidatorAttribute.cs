/*
 * Property attribute whose DoCreateValidator builds a UniqueFieldValidator from the message
 * template, Tag, CaseSensitive and Condition; its Negated flag is not passed on.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  [AttributeUsage(AttributeTargets.Property)]
  public class UniqueFieldValidatorAttribute : AbstractValueValidatorAttribute
  {
    #region Properties

    public bool CaseSensitive { get; set; }

    #endregion

    #region Methods

    protected override Validator DoCreateValidator(Type targetType)
    {
      return new UniqueFieldValidator(MessageTemplate, Tag, CaseSensitive, Condition);
    }

    #endregion
  }
}
