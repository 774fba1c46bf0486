/*
 * Exposes four MCP tools that list global permissions and attach them to entity CRUD security or
 * to a server action's execute security. GetDefinitions advertises each tool's name, description
 * and JSON schema, and Invoke dispatches by tool name to a private handler. Handlers read
 * arguments through small helpers that fall back to null or a default when a property is missing
 * or has the wrong JSON kind. The three mutating handlers pass a lambda, the dryRun and confirmed
 * flags and the project path to the authoring service's CommitMutation. Permission, service and
 * action names are matched case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Mcp.Authoring;

namespace SolveLix.CodeCruiser.Mcp.Tools;

internal sealed class PermissionTools : IMcpToolGroup
{
    /// <summary>
    /// Used both to read a module directly (GetModule) and to run edits through CommitMutation.
    /// </summary>
    private readonly CodeCruiserAuthoringService _authoringService;

    public PermissionTools(CodeCruiserAuthoringService authoringService)
    {
        _authoringService = authoringService;
    }

    public IEnumerable<McpToolDefinition> GetDefinitions()
    {
        // These schemas are only advertised; the handlers check required arguments themselves
        // through GetRequired, so a schema's required list and its handler must be kept in step.
        yield return new McpToolDefinition("cc_list_permissions", "List global permissions.", "{ \"type\":\"object\", \"properties\": { \"projectPath\": {\"type\":\"string\"} } }");
        yield return new McpToolDefinition("cc_create_permission", "Create global permission.", "{ \"type\":\"object\", \"required\":[\"permissionName\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"permissionName\": {\"type\":\"string\"}, \"displayName\":{\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }");
        yield return new McpToolDefinition("cc_assign_entity_crud_permissions", "Assign CRUD permissions to entity security.", "{ \"type\":\"object\", \"required\":[\"entityName\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"entityName\": {\"type\":\"string\"}, \"createPermission\":{\"type\":\"string\"}, \"readPermission\":{\"type\":\"string\"}, \"updatePermission\":{\"type\":\"string\"}, \"deletePermission\":{\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }");
        yield return new McpToolDefinition("cc_assign_action_permission", "Assign execute permission to action.", "{ \"type\":\"object\", \"required\":[\"serviceName\",\"actionName\",\"permissionName\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"serviceName\": {\"type\":\"string\"}, \"actionName\": {\"type\":\"string\"}, \"permissionName\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }");
    }

    public object Invoke(string toolName, JsonElement arguments)
    {
        // An unrecognised name throws InvalidOperationException, not the McpToolException used for
        // argument and lookup errors.
        return toolName switch
        {
            "cc_list_permissions" => List(arguments),
            "cc_create_permission" => Create(arguments),
            "cc_assign_entity_crud_permissions" => AssignEntityCrud(arguments),
            "cc_assign_action_permission" => AssignAction(arguments),
            _ => throw new InvalidOperationException($"Unknown permission tool '{toolName}'.")
        };
    }

    private object List(JsonElement args)
    {
        // A missing projectPath is passed on as null, and the out value from GetModule is
        // discarded.
        var module = _authoringService.GetModule(GetString(args, "projectPath"), out _);
        // Each permission is projected to name, display and isSystem; the positional false and
        // nulls are the remaining parameters of McpResultFactory.Success.
        return McpResultFactory.Success("cc_list_permissions", false, null, null, null, null, new { permissions = module.GlobalPermissions.Permissions.Select(p => new { name = p.Name, display = p.DisplayName, isSystem = p.IsSystem }).ToArray() });
    }

    private object Create(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var permissionName = GetRequired(args, "permissionName");
        var displayName = GetString(args, "displayName");
        // Omitting dryRun passes true to CommitMutation; only an explicit JSON false changes that.
        var dryRun = GetBool(args, "dryRun", defaultValue: true);
        var confirmed = GetBool(args, "confirmed");
        return _authoringService.CommitMutation("cc_create_permission", dryRun, confirmed, projectPath, module => _authoringService.CreatePermission(module, permissionName, displayName));
    }

    private object AssignEntityCrud(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var entityName = GetRequired(args, "entityName");
        // Each CRUD permission is optional: a missing, non-string, empty or whitespace name leaves
        // that operation's current permission untouched.
        var createPerm = GetString(args, "createPermission");
        var readPerm = GetString(args, "readPermission");
        var updatePerm = GetString(args, "updatePermission");
        var deletePerm = GetString(args, "deletePermission");
        var dryRun = GetBool(args, "dryRun", defaultValue: true);
        var confirmed = GetBool(args, "confirmed");
        return _authoringService.CommitMutation("cc_assign_entity_crud_permissions", dryRun, confirmed, projectPath, module =>
        {
            var entity = _authoringService.DescribeEntity(module, entityName);
            // All four names are resolved before any SetPermission call, so an unknown name throws
            // PermissionNotFound before the entity changes; for example, a valid readPermission
            // with an unknown deletePermission leaves read unchanged too.
            var create = ResolvePermissionOrNull(module, createPerm);
            var read = ResolvePermissionOrNull(module, readPerm);
            var update = ResolvePermissionOrNull(module, updatePerm);
            var delete = ResolvePermissionOrNull(module, deletePerm);

            if (create is not null)
                entity.Security.SetPermission(SolveLix.CodeCruiser.Data.Contracts.Security.SecurityPermission.Create, create);
            if (read is not null)
                entity.Security.SetPermission(SolveLix.CodeCruiser.Data.Contracts.Security.SecurityPermission.Read, read);
            if (update is not null)
                entity.Security.SetPermission(SolveLix.CodeCruiser.Data.Contracts.Security.SecurityPermission.Update, update);
            if (delete is not null)
                entity.Security.SetPermission(SolveLix.CodeCruiser.Data.Contracts.Security.SecurityPermission.Delete, delete);
        });
    }

    private object AssignAction(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var serviceName = GetRequired(args, "serviceName");
        var actionName = GetRequired(args, "actionName");
        var permissionName = GetRequired(args, "permissionName");
        var dryRun = GetBool(args, "dryRun", defaultValue: true);
        var confirmed = GetBool(args, "confirmed");
        return _authoringService.CommitMutation("cc_assign_action_permission", dryRun, confirmed, projectPath, module =>
        {
            // The permission is resolved first, so an unknown permission reports
            // PermissionNotFound even when the action is also missing.
            var permission = ResolvePermission(module, permissionName);
            var service = module.ServerActionServices.FirstOrDefault(s => string.Equals(s.Name, serviceName, StringComparison.OrdinalIgnoreCase));
            // A missing service makes the null-conditional yield null, so a bad service name and a
            // bad action name both end in ActionNotFound.
            var action = service?.Implementations.FirstOrDefault(a => string.Equals(a.Name, actionName, StringComparison.OrdinalIgnoreCase));
            if (action is null)
                throw new McpToolException("ActionNotFound", $"Action '{serviceName}.{actionName}' not found.");

            action.Security.SetPermission(SolveLix.CodeCruiser.Data.Contracts.Security.SecurityPermission.Execute, permission);
        });
    }

    private static SolveLix.CodeCruiser.Data.Contracts.Security.GlobalPermission? ResolvePermissionOrNull(Module module, string? permissionName)
        => string.IsNullOrWhiteSpace(permissionName) ? null : ResolvePermission(module, permissionName!);

    private static SolveLix.CodeCruiser.Data.Contracts.Security.GlobalPermission ResolvePermission(Module module, string permissionName)
        => module.GlobalPermissions.Permissions.FirstOrDefault(p => string.Equals(p.Name, permissionName, StringComparison.OrdinalIgnoreCase))
            ?? throw new McpToolException("PermissionNotFound", $"Permission '{permissionName}' not found.");

    private static string GetRequired(JsonElement args, string name)
    {
        // A present but non-string value, such as a number or JSON null, is treated as missing; an
        // empty string passes this check.
        if (!args.TryGetProperty(name, out var value) || value.ValueKind != JsonValueKind.String)
            throw new McpToolException("InvalidArguments", $"'{name}' is required.");
        return value.GetString()!;
    }

    private static string? GetString(JsonElement args, string name)
        => args.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

    private static bool GetBool(JsonElement args, string name, bool defaultValue = false)
        => args.TryGetProperty(name, out var value) && (value.ValueKind == JsonValueKind.True || value.ValueKind == JsonValueKind.False)
            ? value.GetBoolean()
            : defaultValue;
}
