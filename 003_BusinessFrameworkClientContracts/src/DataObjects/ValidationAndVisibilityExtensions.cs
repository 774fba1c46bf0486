/*
 * Extension methods that decide whether an object's property is visible, delegating the actual
 * rule to VisibleAttribute.
 */
using System.Linq;
using System.Reflection;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;

namespace BusinessFramework.Client.Contracts.DataObjects;

public static class ValidationAndVisibilityExtensions
{
	public static bool IsPropertyVisible(this object obj, string propertyName)
	{
		try
		{
			// Missing properties and any exception, such as an ambiguous name, count as visible.
			PropertyInfo property = obj.GetType().GetProperty(propertyName);
			return property == null || obj.IsPropertyVisible(property);
		}
		catch
		{
			return true;
		}
	}

	public static bool IsPropertyVisible(this object obj, PropertyInfo property)
	{
		return VisibleAttribute.IsPropertyVisible(obj, property);
	}

	public static bool IsAnyPropertyVisible(this object obj, string[] properties)
	{
		// Stops at the first visible name; an empty array gives false.
		return properties.Any(obj.IsPropertyVisible);
	}
}
