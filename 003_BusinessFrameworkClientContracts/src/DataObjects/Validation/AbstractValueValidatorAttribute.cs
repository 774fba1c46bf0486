/*
 * Base for the property validator attributes below: it adds a settable Condition string and
 * exposes the inherited Negated flag through IConditionalAttribute, so each derived attribute's
 * DoCreateValidator can pass both into its validator.
 */
using System;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{

  /// <summary>
  /// Base class for condition Value Validator attributes.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public abstract class AbstractValueValidatorAttribute : ValueValidatorAttribute, IConditionalAttribute
  {
    #region Constructors

    protected AbstractValueValidatorAttribute()
    {
    }

    #endregion

    #region IConditionalAttribute Members

    bool IConditionalAttribute.Negated
    {
      get
      {
        return Negated;
      }
    }

    public String Condition { get; set; }

    #endregion
  }
}
