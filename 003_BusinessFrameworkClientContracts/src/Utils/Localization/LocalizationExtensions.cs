/*
 * Resolves display texts for members and business types from data annotation attributes and
 * resource classes through reflection.
 */
using System;
using System.Reflection;
using System.Resources;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;

namespace BusinessFramework.Client.Contracts.Utils.Localization
{
	public static class LocalizationExtensions
	{
		/// <summary>
		/// Returns null when the member has no Display attribute.
		/// </summary>
		public static string GetDisplayName(this MemberInfo member)
		{
			return member.GetCustomAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>().Resolve();
		}

		public static string Resolve(this System.ComponentModel.DataAnnotations.DisplayAttribute attr)
		{
			if (attr == null)
				return null;

			// Looks up a public static property named after Name on the resource type; without a
			// ResourceType the Name itself is returned.
			if (attr.ResourceType == null)
				return attr.Name;
			var prop = attr.ResourceType.GetProperty(attr.Name, BindingFlags.Public | BindingFlags.Static);
			// A Name with no matching public static property on the resource type gives null
			// rather than the Name itself.
			if (prop == null)
			{
				return null;
			}
			return (string)prop.GetValue(null);
		}

		public static string GetBusinessTypeDisplayName(this Type type)
		{
			TypeDisplayAttribute typeAttribute = type.GetCustomAttribute<TypeDisplayAttribute>();

			// Types without TypeDisplay fall back to their CLR name; otherwise the resource key is
			// the type name plus _TypeDisplayName, for example Order_TypeDisplayName, read through
			// the resource class's static ResourceManager.
			if (typeAttribute == null)
				return type.Name;

			var resourceType = typeAttribute.ResourceType;
			var resourceManagerProperty = resourceType.GetProperty(
				"ResourceManager",
				BindingFlags.Public | BindingFlags.Static);

			var resourceManager = (ResourceManager)resourceManagerProperty.GetValue(null);
			var property = type.Name + "_TypeDisplayName";

			return resourceManager.GetString(property);
		}

	}
}
