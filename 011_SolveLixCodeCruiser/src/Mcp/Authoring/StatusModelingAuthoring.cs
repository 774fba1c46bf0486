using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// Status enums: an enum never stays empty, since an empty enum can't be exported.
/// </summary>
internal static class StatusModelingAuthoring
{
    private static readonly string[] FallbackMembers = ["Active", "Inactive"];

    public static void EnsureFallbackMembers(EnumType enumeration)
    {
        if (enumeration.Values.Count > 0)
        {
            return;
        }

        for (var i = 0; i < FallbackMembers.Length; i++)
        {
            enumeration.Values.Add(new EnumTypeValue
            {
                Name = FallbackMembers[i],
                Value = new ConstantInputValue(new DataTypeHandle(enumeration.BaseDataTypeKey, false, false), Convert.ChangeType(i + 1, enumeration.BaseDataTypeKey.GetClrType()))
            });
        }
    }

    /// <summary>Every user enum that entity fields are typed with gets its fallback members when empty.</summary>
    public static void EnsureModuleStatusStack(Module module)
    {
        var usedTypes = module.DataObjects.SelectMany(e => e.GetPlainProperties()).Select(f => f.SpecialDataType).ToHashSet();
        foreach (var enumeration in module.Enums.Where(e => !e.IsSystem && usedTypes.Contains(e.Guid)))
        {
            EnsureFallbackMembers(enumeration);
        }
    }
}
