/*
 * Builds a resolver that parses a string as a GUID and returns the constant value of the module's
 * enum member with that GUID, or null.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Types;

namespace SolveLix.CodeCruiser.Data.DataFilter
{
	/// <summary>
	/// Resolves an enum member GUID to the constant value of the matching enum member.
	/// </summary>
	internal static class EnumMemberGuidSerialization
	{
		internal static Func<string, object> CreateTryResolveEnumMemberConstant(Module module)
		{
			return guidConstant =>
			{
				if (!System.Guid.TryParse(guidConstant, out var candidate))
				{
					return null;
				}

				foreach (var enumType in module.Enums)
				{
					foreach (var enumValue in enumType.Values)
					{
						if (enumValue.Guid != candidate)
						{
							continue;
						}

						// The first member whose GUID matches ends the search; if its value is not
						// a constant input, null is returned and later enums are not checked.
						return ConstantInputValue.IsConstant(enumValue.Value) is ConstantInputValue constantInputValue ? constantInputValue.Value : null;
					}
				}

				return null;
			};
		}
	}
}
