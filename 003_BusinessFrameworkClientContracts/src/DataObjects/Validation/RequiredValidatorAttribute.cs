/*
 * Marks a property as required under an optional condition. DoCreateValidator builds the
 * RequiredValidator, and the static IsPropertyRequired, which RequiredExtensions calls, reports
 * whether a given object's property currently counts as required.
 */
using System;
using System.Reflection;
using BusinessFramework.Utils;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class RequiredValidatorAttribute : AbstractValueValidatorAttribute
  {
    #region Public Methods

    public static bool IsPropertyRequired(object obj, PropertyInfo property)
    {
      if (obj == null)
      {
        throw new ArgumentNullException("obj");
      }
      if (property == null)
      {
        throw new ArgumentNullException("property");
      }
      var requiredValidatorAttribute = property.GetAttribute<RequiredValidatorAttribute>();
      // A property without this attribute is not required; with it, the answer is the attribute's
      // condition evaluated against obj.
      return requiredValidatorAttribute != null && requiredValidatorAttribute.IsPropertyRequired(obj);
    }

    #endregion

    #region Methods

    protected override Validator DoCreateValidator(Type targetType)
    {
      return new RequiredValidator(MessageTemplate, Negated, Condition);
    }

    #endregion

    #region Public Methods

    public bool IsPropertyRequired(object currentTarget)
    {
      return this.CheckCondition(currentTarget);
    }

    #endregion
  }
}
