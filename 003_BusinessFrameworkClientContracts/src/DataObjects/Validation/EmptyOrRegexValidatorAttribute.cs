using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace BusinessFramework.Client.Contracts.DataObjects.Validation
{
  /// <summary>
  /// Regular expression validation attribute (case insensitive) - as conditional.
  /// Validation will be pass successfully if attribute target property value is empty - <see cref="String.IsNullOrEmpty"/>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class EmptyOrRegexValidatorAttribute : AbstractValueValidatorAttribute
  {
    #region Constructors

    /// <summary>
    /// The pattern is fixed at construction and handed to the validator unchanged.
    /// </summary>
    public EmptyOrRegexValidatorAttribute(string pattern)
    {
      Regex = pattern;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Regex pattern.
    /// </summary>
    public String Regex { get; private set; }

    #endregion

    #region Methods

    /// <summary>
    /// Case-insensitive matching is applied by the validator, not here.
    /// </summary>
    protected override Validator DoCreateValidator(Type targetType)
    {
      return new EmptyOrRegexValidator(Regex, MessageTemplate, Negated, Condition);
    }

    #endregion
  }
}
