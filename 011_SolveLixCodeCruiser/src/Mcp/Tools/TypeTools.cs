/*
 * Exposes six tools over a module's enums and custom types. The two list tools read the module for
 * projectPath and return names with members or field names. The four creating tools read their
 * required arguments first, so missing ones fail with InvalidArguments before any change. They
 * then pass CommitMutation a delegate that edits the module and one that echoes the names. Enums
 * and custom types are found by name ignoring case, and a missing one throws a McpToolException
 * with its own code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Mcp.Authoring;

namespace SolveLix.CodeCruiser.Mcp.Tools;

/// <summary>
/// The module's types: enums with their members, custom types with their fields. Every change
/// goes through CommitMutation (dryRun true and confirmed false unless given).
/// </summary>
internal sealed class TypeTools : IMcpToolGroup
{
    private readonly CodeCruiserAuthoringService _authoringService;

    public TypeTools(CodeCruiserAuthoringService authoringService) => _authoringService = authoringService;

    public IEnumerable<McpToolDefinition> GetDefinitions() =>
    [
        new("cc_list_enums", "List enums with their members.", """{ "type":"object", "properties": { "projectPath": {"type":"string"} } }"""),
        new("cc_create_enum", "Create enum (Types → Enums).", """{ "type":"object", "required":["enumName"], "properties": { "projectPath": {"type":"string"}, "enumName": {"type":"string"}, "baseType": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
        new("cc_add_enum_member", "Add member to enum; value is auto-numbered when omitted; color as #RRGGBB.", """{ "type":"object", "required":["enumName","memberName"], "properties": { "projectPath": {"type":"string"}, "enumName": {"type":"string"}, "memberName": {"type":"string"}, "value": {"type":["integer","string"]}, "color": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
        new("cc_list_custom_types", "List custom types with their fields.", """{ "type":"object", "properties": { "projectPath": {"type":"string"} } }"""),
        new("cc_create_custom_type", "Create custom type (DTO).", """{ "type":"object", "required":["typeName"], "properties": { "projectPath": {"type":"string"}, "typeName": {"type":"string"}, "baseType": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
        new("cc_add_custom_type_field", "Add field to custom type.", """{ "type":"object", "required":["typeName","fieldName","datatype"], "properties": { "projectPath": {"type":"string"}, "typeName": {"type":"string"}, "fieldName": {"type":"string"}, "datatype": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }""")
    ];

    public object Invoke(string toolName, JsonElement arguments)
    {
        // A non-object argument becomes an empty object, because AddEnumMember calls
        // TryGetProperty directly, which would throw on other JSON kinds.
        arguments = McpJsonArguments.EnsureObject(arguments);
        return toolName switch
        {
            "cc_list_enums" => ListEnums(arguments),
            "cc_create_enum" => CreateEnum(arguments),
            "cc_add_enum_member" => AddEnumMember(arguments),
            "cc_list_custom_types" => ListCustomTypes(arguments),
            "cc_create_custom_type" => CreateCustomType(arguments),
            "cc_add_custom_type_field" => AddCustomTypeField(arguments),
            _ => throw new InvalidOperationException($"Unknown type tool '{toolName}'.")
        };
    }

    private object ListEnums(JsonElement args)
    {
        var module = _authoringService.GetModule(McpJsonToolArguments.GetString(args, "projectPath"), out _);
        // Member values are read through v.Value?.Value, so a member without a value is listed
        // with null.
        return McpResultFactory.Success("cc_list_enums", false, data: module.Enums.Select(e => new
        {
            name = e.Name,
            members = e.Values.Select(v => new { name = v.Name, value = v.Value?.Value }).ToArray()
        }).ToArray());
    }

    private object CreateEnum(JsonElement args)
    {
        var enumName = McpJsonToolArguments.GetRequired(args, "enumName");
        // A missing baseType becomes int for enums, whereas CreateCustomType passes a missing one
        // on as null.
        var baseType = McpJsonToolArguments.GetString(args, "baseType") ?? "int";
        return _authoringService.CommitMutation("cc_create_enum", args, module => _authoringService.CreateEnum(module, enumName, baseType), _ => new { enumName });
    }

    private object AddEnumMember(JsonElement args)
    {
        var enumName = McpJsonToolArguments.GetRequired(args, "enumName");
        var memberName = McpJsonToolArguments.GetRequired(args, "memberName");
        // The value keeps its JSON kind. 3 becomes the long 3, while 2.5 fails TryGetInt64 and
        // becomes the decimal 2.5. "0x10" is passed on as a string, and null, a boolean or an
        // absent property gives null.
        object? value = args.TryGetProperty("value", out var raw)
            ? raw.ValueKind switch
            {
                JsonValueKind.Number => raw.TryGetInt64(out var number) ? number : raw.GetDecimal(),
                JsonValueKind.String => raw.GetString(),
                _ => null
            }
            : null;
        // "#FF8800" loses its leading '#' and parses to the three bytes FF, 88, 00. Text that is
        // not even-length hex makes Convert.FromHexString throw FormatException before any change,
        // which the executor reports as ToolExecutionFailed.
        var color = McpJsonToolArguments.GetString(args, "color") is { } hex ? Convert.FromHexString(hex.TrimStart('#')) : null;
        // FindEnum runs inside the mutation delegate, so the enum is looked up in the module that
        // CommitMutation supplies, and an EnumNotFound error is thrown from there.
        return _authoringService.CommitMutation("cc_add_enum_member", args,
            module => _authoringService.AddEnumMember(FindEnum(module, enumName), memberName, value, color),
            _ => new { enumName, memberName });
    }

    private object ListCustomTypes(JsonElement args)
    {
        var module = _authoringService.GetModule(McpJsonToolArguments.GetString(args, "projectPath"), out _);
        // Custom types are listed with their field names only, without datatypes.
        return McpResultFactory.Success("cc_list_custom_types", false, data: module.CustomTypes.Select(t => new
        {
            name = t.Name,
            fields = t.Properties.Select(p => p.Name).ToArray()
        }).ToArray());
    }

    private object CreateCustomType(JsonElement args)
    {
        var typeName = McpJsonToolArguments.GetRequired(args, "typeName");
        var baseType = McpJsonToolArguments.GetString(args, "baseType");
        return _authoringService.CommitMutation("cc_create_custom_type", args, module => _authoringService.CreateCustomType(module, typeName, baseType), _ => new { typeName });
    }

    private object AddCustomTypeField(JsonElement args)
    {
        var typeName = McpJsonToolArguments.GetRequired(args, "typeName");
        var fieldName = McpJsonToolArguments.GetRequired(args, "fieldName");
        var datatype = McpJsonToolArguments.GetRequired(args, "datatype");
        return _authoringService.CommitMutation("cc_add_custom_type_field", args,
            module => _authoringService.AddCustomTypeField(module, FindCustomType(module, typeName), fieldName, datatype),
            _ => new { typeName, fieldName });
    }

    /// <summary>
    /// Takes the first case-insensitive match, so "status" finds an enum named Status; when two
    /// names differ only by case, the earlier one in module.Enums wins.
    /// </summary>
    private static Data.Types.EnumType FindEnum(Module module, string name) =>
        module.Enums.FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase))
        ?? throw new McpToolException("EnumNotFound", $"Enum '{name}' was not found.", new { name });

    /// <summary>
    /// Follows the same lookup rule as FindEnum, failing with CustomTypeNotFound and the name as
    /// details.
    /// </summary>
    private static Data.Types.CustomType FindCustomType(Module module, string name) =>
        module.CustomTypes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))
        ?? throw new McpToolException("CustomTypeNotFound", $"Custom type '{name}' was not found.", new { name });
}
