using System.Reflection;
using BusinessFramework.Client.Contracts.DataObjects.Validation;

namespace BusinessFramework.Client.Contracts.DataObjects
{
  /// <summary>
  /// Methods for checking correspondence of DataObject attributes and conditions.
  /// </summary>
  public static class RequiredExtensions
  {
    #region Public Static Methods

    /// <summary>
    /// Property required checking (custom attribute condition as result).
    /// </summary>
    /// <param name="obj">
    /// Owner of the property.
    /// </param>
    /// <param name="propertyName">
    /// Property name.
    /// </param>
    /// <returns>
    /// <c>true</c> - if property has any custom attribute - and this attribute is <see cref="RequiredValidatorAttribute"/> with specifed condition is <c>true</c>.
    /// Otherwise - <c>false</c>.
    /// </returns>
    public static bool IsPropertyRequired(this object obj, string propertyName)
    {
      // Any exception from reflection or from evaluating the condition is swallowed and reported
      // as not required.
      try
      {
        var property = obj.GetType().GetProperty(propertyName);
        // An unknown property name counts as required, so a misspelt name yields true rather than
        // false.
        return property == null || IsPropertyRequired(obj, property);
      }
      catch
      {
        // Failures, including a null obj, end here as false.
        return false;
      }
    }

    /// <summary>
    /// Property required checking (custom attribute condition as result).
    /// </summary>
    /// <param name="obj">
    /// Owner of the property.
    /// </param>
    /// <param name="property">
    /// Property info.
    /// </param>
    /// <returns>
    /// <c>true</c> - if property has any custom attribute - and this attribute is <see cref="RequiredValidatorAttribute"/> with specifed condition is <c>true</c>.
    /// Otherwise - <c>false</c>.
    /// </returns>
    public static bool IsPropertyRequired(this object obj, PropertyInfo property)
    {
      // Only a RequiredValidatorAttribute is consulted; other validator attributes on the property
      // do not make it required.
      return RequiredValidatorAttribute.IsPropertyRequired(obj, property);
    }

    #endregion
  }
}
