/*
 * Exposes four entity tools: the JSON Schemas that tools/list shows, and an Invoke that dispatches
 * by name. The list tool reads the module for projectPath and returns plain objects. The three
 * changing tools read and check their arguments first, so a missing required one fails with
 * InvalidArguments before any change. They then hand CommitMutation two delegates, one that edits
 * the module and one that builds the reported data. Local variables captured by both delegates
 * carry values from the change into that result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Mcp.Authoring;

namespace SolveLix.CodeCruiser.Mcp.Tools;

/// <summary>
/// Entities, their fields and relations, and the standard query, wizard and screen of an entity.
/// Every change goes through CommitMutation (dryRun true and confirmed false unless given).
/// </summary>
internal sealed class EntityTools : IMcpToolGroup
{
    private readonly CodeCruiserAuthoringService _authoringService;

    public EntityTools(CodeCruiserAuthoringService authoringService) => _authoringService = authoringService;

    public IEnumerable<McpToolDefinition> GetDefinitions() =>
    [
        new("cc_list_entities", "List entities with their fields.", """{ "type":"object", "properties": { "projectPath": {"type":"string"} } }"""),
        new("cc_add_entity_field", "Add field to entity. datatype: CLR name (int32, string, boolean, datetimeoffset...), enum:EnumName, file:link, file:data or entity:EntityName for a relation.", """{ "type":"object", "required":["entityName","fieldName","datatype"], "properties": { "projectPath": {"type":"string"}, "entityName": {"type":"string"}, "fieldName": {"type":"string"}, "datatype": {"type":"string"}, "required": {"type":"boolean"}, "displayName": {"type":"string"}, "domainType": {"type":"string"}, "audit": {"type":"boolean"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
        new("cc_create_relation", "Create relation parent (parentField, default Id) to child (childField foreign key) with navigation properties.", """{ "type":"object", "required":["parentEntity","childEntity","childField"], "properties": { "projectPath": {"type":"string"}, "parentEntity": {"type":"string"}, "childEntity": {"type":"string"}, "parentField": {"type":"string"}, "childField": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
        new("cc_ensure_missing_entity_artifacts", "Create the missing standard query (<Entity>Query), wizard (<Entity>Wizard) and screen of the given entities (all non-system entities when entityNames is empty), then repair project artifacts.", """{ "type":"object", "properties": { "projectPath": {"type":"string"}, "entityNames": {"type":"array", "items": {"type":"string"}}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }""")
    ];

    public object Invoke(string toolName, JsonElement arguments)
    {
        // A non-object value, such as null, becomes an empty object, so the direct TryGetProperty
        // calls in AddField and EnsureArtifacts do not throw on another JSON kind.
        arguments = McpJsonArguments.EnsureObject(arguments);
        return toolName switch
        {
            "cc_list_entities" => List(arguments),
            "cc_add_entity_field" => AddField(arguments),
            "cc_create_relation" => CreateRelation(arguments),
            "cc_ensure_missing_entity_artifacts" => EnsureArtifacts(arguments),
            _ => throw new InvalidOperationException($"Unknown entity tool '{toolName}'.")
        };
    }

    private object List(JsonElement args)
    {
        var module = _authoringService.GetModule(McpJsonToolArguments.GetString(args, "projectPath"), out _);
        // Each entity is reduced to its name, display name, system flag and field names; the
        // property objects themselves are not returned.
        return McpResultFactory.Success("cc_list_entities", false, data: _authoringService.ListEntities(module).Select(e => new
        {
            name = e.Name,
            displayName = e.DisplayName,
            isSystem = e.IsSystem,
            fields = e.Properties.Select(p => p.Name).ToArray()
        }).ToArray());
    }

    private object AddField(JsonElement args)
    {
        var entityName = McpJsonToolArguments.GetRequired(args, "entityName");
        var fieldName = McpJsonToolArguments.GetRequired(args, "fieldName");
        var datatype = McpJsonToolArguments.GetRequired(args, "datatype");
        var required = McpJsonToolArguments.GetBool(args, "required");
        var displayName = McpJsonToolArguments.GetString(args, "displayName");
        var domainType = McpJsonToolArguments.GetString(args, "domainType");
        // audit stays null unless the argument is a JSON true or false, so an absent or
        // non-boolean value passes null to AddEntityField instead of the false that GetBool would
        // give.
        bool? audit = args.TryGetProperty("audit", out var auditValue) && auditValue.ValueKind is JsonValueKind.True or JsonValueKind.False
            ? auditValue.GetBoolean()
            : null;
        // The mutation delegate sets this to the name AddEntityField returns, which can differ
        // from the requested one. If it is still null when the result delegate runs, the requested
        // fieldName is reported.
        string? added = null;
        return _authoringService.CommitMutation("cc_add_entity_field", args,
            module => added = _authoringService.AddEntityField(module, _authoringService.DescribeEntity(module, entityName), fieldName, datatype, required, null, displayName, domainType, audit).Name,
            _ => new { entityName, fieldName = added ?? fieldName });
    }

    private object CreateRelation(JsonElement args)
    {
        var parentEntity = McpJsonToolArguments.GetRequired(args, "parentEntity");
        var childEntity = McpJsonToolArguments.GetRequired(args, "childEntity");
        var childField = McpJsonToolArguments.GetRequired(args, "childField");
        // The parent side defaults to Id, so parentEntity Order, childEntity Line and childField
        // OrderId link Line.OrderId to Order.Id.
        var parentField = McpJsonToolArguments.GetString(args, "parentField") ?? "Id";
        return _authoringService.CommitMutation("cc_create_relation", args,
            module => _authoringService.CreateRelation(module, parentEntity, childEntity, parentField, childField, true, true),
            _ => new { parentEntity, childEntity, parentField, childField });
    }

    private object EnsureArtifacts(JsonElement args)
    {
        // Only string items of an array count. A missing or non-array entityNames gives an empty
        // array, and [1, "Customer"] gives ["Customer"]. Per the tool description, an empty list
        // means every non-system entity.
        var entityNames = args.TryGetProperty("entityNames", out var names) && names.ValueKind == JsonValueKind.Array
            ? names.EnumerateArray().Where(n => n.ValueKind == JsonValueKind.String).Select(n => n.GetString()!).ToArray()
            : Array.Empty<string>();
        // Holds the count that EnsureMissingStandardArtifacts returns, and stays 0 in the result
        // if the mutation delegate has not run.
        var created = 0;
        return _authoringService.CommitMutation("cc_ensure_missing_entity_artifacts", args,
            module => created = _authoringService.EnsureMissingStandardArtifacts(module, entityNames),
            _ => new { entityNames, created });
    }
}
