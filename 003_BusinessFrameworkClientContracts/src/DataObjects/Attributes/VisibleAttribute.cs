using System;
using System.Reflection;

namespace BusinessFramework.Client.Contracts.DataObjects.Attributes
{
    /// <summary>
    /// Shows the property only while its condition holds for the object; without the attribute a
    /// property is visible.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class VisibleAttribute : Attribute, IConditionalAttribute
    {
        public string Condition { get; set; }

        public bool Negated { get; set; }

        public static bool IsPropertyVisible(object obj, PropertyInfo property)
        {
            var attribute = (VisibleAttribute)GetCustomAttribute(property, typeof(VisibleAttribute), true);
            return attribute == null || attribute.CheckCondition(obj);
        }
    }
}
