/*
 * Stores a SecurityObject as a flat JSON object that maps each permission holder to a link string,
 * or as null when nothing differs from the defaults. Writing skips default holders, orders the
 * rest by holder type, and names each property from the holder type plus a global marker added by
 * JsonProps. Reading undoes that naming, parses each link into a permission and rebuilds the
 * SecurityObject. Global links are resolved by name through the permissions serialization context
 * carried in the options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.Common;
using SolveLix.Common.Serialization;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters
{
	internal sealed class SecurityObjectJsonConverter : JsonConverter<SecurityObject?>
	{
		public override SecurityObject? Read(
			ref Utf8JsonReader reader,
			Type typeToConvert,
			JsonSerializerOptions options)
		{
			// The value is parsed before the null check, so a null token is consumed as well.
			using var jsonDoc = JsonDocument.ParseValue(ref reader);
			var jsonObject = jsonDoc.RootElement;
			if (jsonObject.ValueKind == JsonValueKind.Null)
				return null;

			var holders = GetHolders(jsonObject, options).ToArray();
			// An empty object, or one whose links are all null or empty, reads as null, matching
			// what Write emits for all-default values.
			return holders.Length == 0 ? null : new SecurityObject(holders);
		}

		public override void Write(
			Utf8JsonWriter writer,
			SecurityObject? value,
			JsonSerializerOptions options)
		{
			if (value is null || value.IsAllHasDefaultValue)
				writer.WriteNullValue();
			else
			{
				writer.WriteStartObject();
				foreach (var (holderName, link) in GetPermissionLinks(value))
					writer.WriteString(holderName, link);

				writer.WriteEndObject();
			}
		}

		private static IEnumerable<(string holderName, string link)> GetPermissionLinks(SecurityObject value)
		{
			// Sorting by holder type gives the properties a stable order that does not depend on
			// the order of Holders.
			return value.Holders
				.Where(h => !h.HasDefaultValue)
				.OrderBy(x => x.Type)
				.Select(holder => (GetLinkHolderName(holder), GetLinkFromPermission(holder.Permission)));
		}

		internal static string GetLinkHolderName(PermissionHolder holder)
		{
			var holderName = GetHolderName(holder);
			var isGlobal = holder.Permission.FunctionalType == PermissionFunctionalType.Global;
			return JsonProps.CreateLinkPropName(holderName, isGlobal);
		}

		internal static string GetHolderName(PermissionHolder holder) =>
			holder.Type.ToString("G").ToCamelCase();

		private static IEnumerable<PermissionHolder> GetHolders(
			JsonElement jsonObject,
			JsonSerializerOptions options)
		{
			var context = options.GetSerializationContext<IPermissionsSerializationContext>();
			foreach (var property in jsonObject.EnumerateObject())
			{
				// ResolveLinkPropName strips the global marker and reports it through isGlobal;
				// the remaining name must parse case-insensitively as a SecurityPermission.
				var holderType = ParseHolderType(JsonProps.ResolveLinkPropName(property.Name, out var isGlobal));
				var link = property.Value.GetString();
				var permissionHolder = GetPermissionFromLink(holderType, isGlobal, link, context);

				if (permissionHolder is not null)
					yield return permissionHolder;
			}
		}

		internal static SecurityPermission ParseHolderType(string name)
		{
			if (!Enum.TryParse(name, ignoreCase: true, out SecurityPermission result))
				throw new JsonException($"Unknown enum value '{name}'.");

			return result;
		}

		private static PermissionHolder? GetPermissionFromLink(
			SecurityPermission securityPermission,
			bool isGlobal,
			string? link,
			IPermissionsSerializationContext context)
		{
			if (link == null || link == "")
				return null;

			// Global keys skip enum parsing and treat the link as a global permission name. Other
			// keys must hold a PermissionFunctionalType name, so a non-global key with the link
			// "Global" still takes the Global branch.
			var securityPermissionType = isGlobal
				? PermissionFunctionalType.Global
				: PermissionFunctionalType.None;
			if (securityPermissionType == PermissionFunctionalType.None &&
				!Enum.TryParse(link, ignoreCase: true, out securityPermissionType))
			{
				throw new JsonException($"Unknown enum value '{link}'.");
			}

			var result = new PermissionHolder(securityPermission);
			// None is only the placeholder before parsing. A link that literally parses to
			// "None" throws here.
			var permission = securityPermissionType switch
			{
				PermissionFunctionalType.Global => context.GetGlobalPermission(link),
				PermissionFunctionalType.AutoGenerated => result.AutoGenerated,
				PermissionFunctionalType.Inherited => InheritedPermission.Instance,
				PermissionFunctionalType.Private => PrivatePermission.Instance,
				PermissionFunctionalType.FromParent => FromParentPermission.Instance,
				PermissionFunctionalType.None => throw new ArgumentOutOfRangeException(),
				_ => throw new ArgumentOutOfRangeException()
			};
			result.SetPermission(permission, false);
			return result;
		}

		/// <summary>
		/// Inverse of the Read mapping: a global permission writes its name, and any other
		/// permission writes its functional type name, such as Private or Inherited.
		/// </summary>
		private static string GetLinkFromPermission(Permission value)
		{
			return value switch
			{
				GlobalPermission globalPermission => globalPermission.Name,
				_ => $"{value.FunctionalType:G}"
			};
		}
	}
}
