/*
 * Describes a change-status action for code export and renders its target status value and the
 * status enum's options as JavaScript or C# literal text. The value comes from the enum member
 * that StatusValue names when that member holds a constant. Otherwise it comes from StatusValue
 * itself, and JsonElement values are turned into plain CLR values first. The option list, the
 * default option index and the single status literal all go through the same resolve, unwrap and
 * format steps, so options and the target value compare and print alike.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Export.Data.Contracts.Stubs;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
	public sealed class ChangeStatusActionExport
		: ActionExport, IActionWithEntityKey
	{
		public ChangeStatusActionExport(
			String name,
			UsedService domainManagementService,
			InputDeclarations inputs,
			List<String> dependsOnBlocks,
			IEntity entity,
			String statusFieldName,
			Object statusValue,
			IEnumType statusEnum,
			IDataTypeManager typesManager)
			: base(name, inputs, false)
		{
			this.DomainManagementService = domainManagementService;
			this.Entity = entity;
			this.StatusFieldName = statusFieldName;
			this.StatusValue = statusValue;
			this.StatusEnum = statusEnum;
			this.TypesManager = typesManager;
			// A null list becomes empty, so DependsOnBlocks can be enumerated without a null
			// check.
			this.DependsOnBlocks = dependsOnBlocks ?? new List<String>();
		}

		public IEntity Entity { get; private set; }
		public String StatusFieldName { get; private set; }
		public Object StatusValue { get; private set; }
		public IEnumType StatusEnum { get; private set; }
		public IDataTypeManager TypesManager { get; private set; }
		public List<String> DependsOnBlocks { get; private set; }

		/// <summary>
		/// HasKey and IsMultiKey both read Keys, the inputs linked as entity keys, on every call,
		/// so they follow the current Inputs.
		/// </summary>
		public Boolean HasKey => Keys.Any();

		public Boolean IsMultiKey => Keys.Count > 1;

		public IReadOnlyCollection<InputDeclaration> Keys
			=> this.Inputs.Get(LinkType.EntityKey);

		/// <summary>
		/// Adds the domain management service to the services the base export collects for this
		/// action.
		/// </summary>
		protected override IEnumerable<UsedService> GetExtraUsedServices()
		{
			yield return DomainManagementService;
		}

		public override ActionType ActionType => ActionType.ChangeStatus;

		/// <summary>
		/// The CLR return type is always the code name of the Bool data type, whatever the entity
		/// or status.
		/// </summary>
		public override String GetClrReturnTypeName(IExportDataTypeManager typesManager)
			=> typesManager.GetTypeCodeName(DataTypeGuids.Bool, false, false);

		public UsedService DomainManagementService { get; set; }

		public String EntityClassName => Entity.OrStub().CodeName;

		public String GetEntityKeyManagedTypeName(IExportDataTypeManager manager)
			=> manager.GetTypeCodeName(Entity.OrStub().KeyDataTypeKey, false, false);

		public String StatusFieldCodeName => StatusFieldName;

		public String GetStatusFieldManagedTypeName(IExportDataTypeManager manager)
		{
			// Finds the status field by case-insensitive name. If there is no entity, no such
			// field or no manager, the type name falls back to "object".
			var statusField = Entity?.Fields?.FirstOrDefault(f =>
				String.Equals(f.Name, StatusFieldName, StringComparison.OrdinalIgnoreCase));

			if (statusField == null || manager == null)
				return "object";

			return manager.GetTypeCodeName(statusField);
		}

		public String GetStatusFieldConvertTypeName(IExportDataTypeManager manager)
		{
			// Drops one trailing "?", so a nullable name such as "int?" becomes "int". Names
			// without it pass through unchanged.
			var typeName = this.GetStatusFieldManagedTypeName(manager);
			return typeName.EndsWith("?", StringComparison.Ordinal)
				? typeName.Substring(0, typeName.Length - 1)
				: typeName;
		}

		/// <summary>
		/// Both literal getters format the same resolved storage value and differ only in quoting
		/// and escaping.
		/// </summary>
		public String GetStatusValueLiteralForJs()
			=> FormatLiteral(ResolveStorageValue(), true);

		public String GetStatusValueLiteralForClr()
			=> FormatLiteral(ResolveStorageValue(), false);

		public String GetStatusOptionsLiteralForJs()
		{
			var options = GetStatusOptions().ToArray();
			if (options.Length == 0)
				return "[]";

			var builder = new StringBuilder();
			builder.Append('[');
			for (Int32 i = 0; i < options.Length; i++)
			{
				if (i > 0)
					builder.Append(", ");

				var option = options[i];
				// Each option becomes an object such as { name: 'Open', value: 1, color: '#FF0000'
				// }. The color key is written only when the enum value had a three-byte color.
				builder.Append("{ name: '");
				builder.Append(EscapeJs(option.Name));
				builder.Append("', value: ");
				builder.Append(FormatLiteral(option.Value, true));

				if (!String.IsNullOrEmpty(option.Color))
				{
					builder.Append(", color: '");
					builder.Append(EscapeJs(option.Color));
					builder.Append('\'');
				}

				builder.Append(" }");
			}
			builder.Append(']');
			return builder.ToString();
		}

		public String GetStatusOptionsLiteralForClr()
		{
			var options = GetStatusOptions().ToArray();
			// An empty option list still emits a typed empty tuple array, so the generated
			// expression keeps the same type.
			if (options.Length == 0)
				return "System.Array.Empty<(string Name, object Value)>()";

			var builder = new StringBuilder();
			builder.Append("new (string Name, object Value)[] { ");

			for (Int32 i = 0; i < options.Length; i++)
			{
				if (i > 0)
					builder.Append(", ");

				var option = options[i];
				// Each option becomes a tuple such as ("Open", 1). Colors are left out of the C#
				// form.
				builder.Append("(\"");
				builder.Append(EscapeClr(option.Name));
				builder.Append("\", ");
				builder.Append(FormatLiteral(option.Value, false));
				builder.Append(')');
			}

			builder.Append(" }");
			return builder.ToString();
		}

		/// <summary>
		/// Returns the position of the option whose value equals the resolved status value. It
		/// returns 0 when there are no options, when the value is null or when nothing matches,
		/// which is the same result as a match on the first option.
		/// </summary>
		public Int32 GetDefaultStatusOptionIndex()
		{
			var options = GetStatusOptions().ToArray();
			if (options.Length == 0)
				return 0;

			var valueToFind = this.ResolveStorageValue();
			if (valueToFind == null)
				return 0;

			for (Int32 i = 0; i < options.Length; i++)
			{
				if (EqualsNormalized(options[i].Value, valueToFind))
					return i;
			}

			return 0;
		}

		private IEnumerable<StatusOption> GetStatusOptions()
		{
			if (StatusEnum?.Values == null)
				yield break;

			foreach (var enumValue in StatusEnum.Values)
			{
				// The description is preferred as the display name. Blank or whitespace
				// descriptions fall back to the member name.
				var name = String.IsNullOrWhiteSpace(enumValue.Description)
					? enumValue.Name
					: enumValue.Description;
				Object resolvedValue = null;
				// Only constant values are carried over. Any other kind of enum value leaves the
				// option value null, which prints as null.
				if (enumValue.Value is ConstantInputValue constValue)
					resolvedValue = constValue.Value;
				yield return new StatusOption(name ?? enumValue.Name, resolvedValue, ToHexColor(enumValue.Color));
			}
		}

		private Object ResolveStorageValue()
		{
			if (StatusEnum != null)
			{
				// StatusValue is matched to an enum member by its string form. If that member's
				// constant is 2, the resolved storage value is 2.
				var member = ChangeStatusAction.ResolveMember(StatusEnum, this.StatusValue?.ToString());
				if (member?.Value is ConstantInputValue constValue)
					return constValue.Value;
			}

			// Without an enum, or when no member with a constant is found, the raw StatusValue is
			// used after JSON unwrapping.
			return UnwrapJsonElement(this.StatusValue);
		}

		private static Boolean EqualsNormalized(Object left, Object right)
		{
			left = UnwrapJsonElement(left);
			right = UnwrapJsonElement(right);

			// Two nulls count as equal, while a null against a non-null does not.
			if (left == null || right == null)
				return left == null && right == null;

			if (left.Equals(right))
				return true;

			// Falls back to comparing invariant strings without regard to case, so 1L against "1",
			// or "OPEN" against "open", counts as equal.
			var leftString = Convert.ToString(left, CultureInfo.InvariantCulture);
			var rightString = Convert.ToString(right, CultureInfo.InvariantCulture);
			return String.Equals(leftString, rightString, StringComparison.OrdinalIgnoreCase);
		}

		private static String FormatLiteral(Object value, Boolean js)
		{
			value = UnwrapJsonElement(value);
			if (value == null)
				return "null";

			// Booleans print in lower case and numbers use invariant culture, so 1.5 stays "1.5"
			// under any locale. Strings are single-quoted for JS and double-quoted for C#.
			switch (value)
			{
				case Boolean b:
					return b ? "true" : "false";
				case Byte _:
				case SByte _:
				case Int16 _:
				case UInt16 _:
				case Int32 _:
				case UInt32 _:
				case Int64 _:
				case UInt64 _:
					return Convert.ToString(value, CultureInfo.InvariantCulture);
				case Single _:
				case Double _:
				case Decimal _:
					return Convert.ToString(value, CultureInfo.InvariantCulture);
				case String s:
					return js ? "'" + EscapeJs(s) + "'" : "\"" + EscapeClr(s) + "\"";
				default:
					// Any other type uses its invariant string form and is emitted as a quoted
					// string literal.
					var text = Convert.ToString(value, CultureInfo.InvariantCulture);
					return js ? "'" + EscapeJs(text) + "'" : "\"" + EscapeClr(text) + "\"";
			}
		}

		private static Object UnwrapJsonElement(Object value)
		{
			// Values that are not a JsonElement pass through unchanged.
			if (!(value is JsonElement element))
				return value;

			switch (element.ValueKind)
			{
				case JsonValueKind.Null:
				case JsonValueKind.Undefined:
					return null;
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				case JsonValueKind.Number:
					// Whole numbers are tried as Int64 first, so 3 becomes 3L and 2.5 becomes the
					// decimal 2.5m. A number that fits neither falls through to its raw text.
					if (element.TryGetInt64(out var longValue))
						return longValue;
					if (element.TryGetDecimal(out var decimalValue))
						return decimalValue;
					break;
				case JsonValueKind.String:
					return element.GetString();
			}

			// Objects, arrays and numbers that fit neither type come back as their JSON text.
			return element.ToString();
		}

		private static String ToHexColor(Byte[] color)
		{
			// Only a three-byte array is accepted. For example {255, 0, 16} becomes "#FF0010", and
			// any other length gives no color.
			if (color == null || color.Length != 3)
				return null;

			return String.Format("#{0:X2}{1:X2}{2:X2}", color[0], color[1], color[2]);
		}

		private static String EscapeJs(String value)
		{
			// Backslashes are doubled before quotes are escaped, so the backslash added for a
			// quote is not doubled again. Null yields an empty string, and EscapeClr follows the
			// same order.
			return value?
				.Replace("\\", "\\\\")
				.Replace("'", "\\'")
				?? String.Empty;
		}

		private static String EscapeClr(String value)
		{
			return value?
				.Replace("\\", "\\\\")
				.Replace("\"", "\\\"")
				?? String.Empty;
		}

		/// <summary>
		/// Holds the display name, storage value and optional "#RRGGBB" color of one enum member.
		/// </summary>
		private sealed class StatusOption
		{
			public StatusOption(String name, Object value, String color)
			{
				Name = name;
				Value = value;
				Color = color;
			}

			public String Name { get; }
			public Object Value { get; }
			public String Color { get; }
		}
	}
}
