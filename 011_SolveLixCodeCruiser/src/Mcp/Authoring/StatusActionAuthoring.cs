/*
 * Validates the region, the status field on the entity and the status value against the enum. It
 * then finds the region's ChangeStatusAction by name or adds a new one, and overwrites its
 * settings, so repeat calls update the action instead of duplicating it.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Types;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// The action that sets an entity's status field to one member of its status enum.
/// </summary>
internal static class StatusActionAuthoring
{
    /// <summary>Adds the action to the region, or updates the one of that name.</summary>
    public static ChangeStatusAction EnsureChangeStatusAction(
        Module module,
        BlockRegion? region,
        DataObject entity,
        string statusField,
        EnumType statusEnum,
        string? actionName,
        string? statusValue)
    {
        if (region == null)
        {
            throw new McpToolException("RegionRequired", "ChangeStatus needs a block region.");
        }

        if (!entity.GetPlainProperties().Any(f => string.Equals(f.Name, statusField, StringComparison.OrdinalIgnoreCase)))
        {
            throw new McpToolException("FieldNotFound", $"Entity '{entity.Name}' has no field '{statusField}'.");
        }

        // A null status value skips this check and is stored as null.
        if (statusValue != null && !statusEnum.Values.Any(v => string.Equals(v.Name, statusValue, StringComparison.OrdinalIgnoreCase)))
        {
            throw new McpToolException("EnumMemberNotFound", $"Enum '{statusEnum.Name}' has no member '{statusValue}'.");
        }

        // The default name is "Set" plus the value, so Closed gives SetClosed, or plus the enum
        // name when the value is null.
        var name = string.IsNullOrWhiteSpace(actionName) ? "Set" + (statusValue ?? statusEnum.Name) : actionName;
        // Matched case-insensitively, and only among ChangeStatusAction entries.
        var action = region.Actions.OfType<ChangeStatusAction>().FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        if (action == null)
        {
            action = new ChangeStatusAction { Name = name };
            region.Actions.Add(action);
        }

        action.Entity = entity;
        action.StatusFieldName = statusField;
        action.StatusEnum = statusEnum;
        action.StatusValue = statusValue;
        return action;
    }
}
