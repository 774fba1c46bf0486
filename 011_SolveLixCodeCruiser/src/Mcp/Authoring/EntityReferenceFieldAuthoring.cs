using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// Naming rules of the key field that references a parent entity.
/// </summary>
internal static class EntityReferenceFieldAuthoring
{
    /// <summary>"Customer" gives "CustomerId"; a given field name keeps its spelling and gets the "Id" suffix when it lacks one.</summary>
    public static string NormalizeForeignKeyFieldName(string parentEntityName, string? childFieldName)
    {
        var name = string.IsNullOrWhiteSpace(childFieldName) ? parentEntityName?.Trim() ?? string.Empty : childFieldName.Trim();
        return name.EndsWith("Id", StringComparison.OrdinalIgnoreCase) ? name : name + "Id";
    }

    /// <summary>A key field may not carry the name of the navigation property beside it.</summary>
    public static bool FieldNameConflictsWithNavigationProperty(string? fieldName, string? navigationPropertyName) =>
        !string.IsNullOrWhiteSpace(fieldName) &&
        !string.IsNullOrWhiteSpace(navigationPropertyName) &&
        string.Equals(fieldName.Trim(), navigationPropertyName.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>A key field named like a navigation property of its entity gets the "Id" suffix.</summary>
    public static void RepairModuleEntityReferenceFields(Module module)
    {
        foreach (var entity in module.DataObjects)
        {
            var navigationNames = entity.GetNavigationProperties().Select(n => n.Name).ToList();
            foreach (var field in entity.Relations.SelectMany(r => r.Fields).Select(f => f.ChildField).OfType<PlainDataObjectProperty>())
            {
                if (navigationNames.Any(name => FieldNameConflictsWithNavigationProperty(field.Name, name)))
                {
                    field.Name = NormalizeForeignKeyFieldName(field.Name, null);
                }
            }
        }
    }
}
