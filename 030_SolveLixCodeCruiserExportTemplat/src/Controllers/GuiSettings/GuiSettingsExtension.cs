/*
 * Builds C# source fragments, as strings, for generated GUI settings code. GenerateField turns a
 * bound member into a "new Field {...}" expression, and only entity fields with a model also get a
 * Key into DomainObjectPropertyKeys. The permission helpers turn groups of permissions into
 * Security.AuthorizeAll(...) calls joined by a delimiter. A screen whose root permission groups
 * are empty yields the literal "true".
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers.GuiSettings;

using System;
using System.Linq;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Screens;
using System.Diagnostics.CodeAnalysis;
using SolveLix.CodeCruiser.Data.Contracts.Security;

using SolveLix.DatatypeSystem.Contracts;

public static class GuiSettingsExtension
{
	public static string GenerateField(this ITransformationContext context,
		BindingMember member, ITypeDefinition? model)
	{
		// Members that are not properties pass a null model, so they never get a Key.
		if (member.Type != BindingMemberType.Property)
			return GenerateField(context, member.CodeName, null,
				member.Member);

		return GenerateField(context, member.CodeName, model, member.Member);
	}

	public static string GenerateField(this ITransformationContext context,
		string propertyName, ITypeDefinition? model, ITypedMember property)
	{
		var typeName = context.GuiSettings.GetFieldDataType(property,
			context.TypesManager.Manager);
		if (property is IEntityField && model != null)
		{
			var modelName = ResolveModelCodeName(model);
			var propertyName2 = ResolvePropertyKeyName(model, property);
			return "new Field {Name = \"" + propertyName + "\", Key = DomainObjectPropertyKeys." +
			       modelName + "." + propertyName2 + ", DataType = FieldDataType." + typeName +
			       "}";
		}
		else
			return "new Field {Name = \"" + propertyName + "\", DataType = FieldDataType." + typeName +
		       "}";
	}

	private static string ResolvePropertyKeyName(ITypeDefinition? model, ITypedMember property)
	{
		if (model == null || property == null)
			return property?.CodeName ?? string.Empty;

		// The comparison uses the resolved model name, not the raw one. Property "Order" on model
		// "Order" becomes "OrderValue", but property "Object" on model "Object" stays "Object",
		// because that model resolves to "ObjectValue".
		if (!string.Equals(property.CodeName, ResolveModelCodeName(model), StringComparison.Ordinal))
			return property.CodeName;

		return property.CodeName + "Value";
	}

	private static string ResolveModelCodeName(ITypeDefinition? model)
	{
		var modelName = model?.CodeName ?? string.Empty;
		// Only "Object" and "TimeZone" get the suffix. Any other name, including the empty name
		// from a null model, is returned unchanged.
		if (string.Equals(modelName, "Object", StringComparison.Ordinal) ||
		    string.Equals(modelName, "TimeZone", StringComparison.Ordinal))
			return modelName + "Value";

		return modelName;
	}

	public static string GetScreenPermissionCondition(this Screen screen, 
		ITransformationContext context)
	{
		var permissions = GetRootPermissions(screen, context);
		// No groups join to an empty string, and an empty string would emit an invalid "if ()" in
		// the controller template.
		if (string.IsNullOrEmpty(permissions))
			return "true";
		return permissions;
	}

	private static string GetRootPermissions(Screen screen, 
		ITransformationContext context)
	{
		var permissions = screen.GetRootBlockPermissions();
		return GetPermissionCondition(permissions, context);
	}

	public static string GetPermissionCondition(this IReadOnlyCollection<IReadOnlyCollection<Permission>> permissions, ITransformationContext context, string delimiter = " || ")
	{
		// Each inner collection becomes one AuthorizeAll call. With two groups the result is
		// "Security.AuthorizeAll(a) || Security.AuthorizeAll(b)".
		return string.Join(delimiter, 
			permissions.Select(p => 
				GetScreenBlockPermissionCondition(p, context)));
	}

	public static string GetScreenBlockPermissionCondition(
		this IReadOnlyCollection<Permission> permissions, 
		ITransformationContext context)
	{
		return "Security.AuthorizeAll(" +
		       context.Security.GetPermissionsSplitByComma(permissions) + ")";
	}
}
