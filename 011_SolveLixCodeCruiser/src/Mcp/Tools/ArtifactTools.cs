/*
 * Exposes two MCP tools, one for batch deletion of domain artifacts and one for project repair,
 * and sends both through the authoring service's CommitMutation. CommitMutation receives the
 * dry-run flag, the confirmation flag, the project path, a callback that changes the module and a
 * callback that builds the result. Delete builds a request from the JSON arguments and first
 * checks that it names something to select. It passes the deletion plan from the change callback
 * to the result callback through a captured local variable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Mcp.Authoring;

namespace SolveLix.CodeCruiser.Mcp.Tools;

/// <summary>
/// Its only state is the authoring service passed in, which both tools use.
/// </summary>
internal sealed class ArtifactTools : IMcpToolGroup
{
    private readonly CodeCruiserAuthoringService _authoringService;

    public ArtifactTools(CodeCruiserAuthoringService authoringService)
    {
        _authoringService = authoringService;
    }

    public IEnumerable<McpToolDefinition> GetDefinitions()
    {
        yield return new McpToolDefinition(
            "cc_delete_artifacts",
            "Delete domain artifacts in one batch (screens, wizards, queries, entities). Use after listing project artifacts to resolve entityNames and/or keywords from the open project. Pass hint with the user's original request text (any language). Use dryRun=true to preview when scope is uncertain. Default applies deletion to staging (auto-saved at end of chat turn). Never deletes system artifacts.",
            "{ \"type\":\"object\", \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"entityNames\": {\"type\":\"array\", \"items\": {\"type\":\"string\"}}, \"keywords\": {\"type\":\"array\", \"items\": {\"type\":\"string\"}}, \"namePrefix\": {\"type\":\"string\"}, \"hint\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }");
        yield return new McpToolDefinition(
            "cc_repair_project_artifacts",
            "Repair project artifacts: tree folders, relations and foreign keys, duplicate fields and artifacts, empty wizards and screens, query fields, and the missing standard query, wizard and screen of each entity.",
            "{ \"type\":\"object\", \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }");
    }

    public object? Invoke(string toolName, JsonElement arguments)
    {
        // EnsureObject is applied first, so the argument readers below always receive the
        // normalized object.
        arguments = McpJsonArguments.EnsureObject(arguments);

        // Names other than the two defined tools throw here rather than returning an error result.
        return toolName switch
        {
            "cc_delete_artifacts" => Delete(arguments),
            "cc_repair_project_artifacts" => _authoringService.CommitMutation(
                "cc_repair_project_artifacts",
                McpJsonArguments.GetBool(arguments, "dryRun", defaultValue: true),
                McpJsonToolArguments.GetBool(arguments, "confirmed"),
                McpJsonToolArguments.GetString(arguments, "projectPath"),
                module => _authoringService.RepairProjectArtifacts(module),
                _ => new { repaired = true }),
            _ => throw new InvalidOperationException($"Unknown artifact tool '{toolName}'.")
        };
    }

    private object? Delete(JsonElement args)
    {
        var projectPath = McpJsonToolArguments.GetString(args, "projectPath");
        var dryRun = McpJsonToolArguments.GetBool(args, "dryRun");
        var confirmed = McpJsonToolArguments.GetBool(args, "confirmed");
        // Blank or non-string entries in the arrays are dropped by GetStringArrayOptional before
        // the request is built.
        var request = new ArtifactDeletionRequest
        {
            EntityNames = GetStringArrayOptional(args, "entityNames"),
            Keywords = GetStringArrayOptional(args, "keywords"),
            NamePrefix = McpJsonToolArguments.GetString(args, "namePrefix"),
            Hint = McpJsonToolArguments.GetString(args, "hint")
        };

        // A hint alone is enough to pass this check. Empty arrays and a blank prefix count as no
        // selector.
        if (!HasAnySelector(request) && string.IsNullOrWhiteSpace(request.Hint))
        {
            return McpResultFactory.Error(
                "MissingSelector",
                "Provide at least one of entityNames, keywords, namePrefix, or hint.");
        }

        // Set inside the change callback and read by the result callback. This works only because
        // CommitMutation runs the change before it builds the result.
        ArtifactDeletionPlan? deletedPlan = null;
        return _authoringService.CommitMutation(
            "cc_delete_artifacts",
            dryRun,
            confirmed,
            projectPath,
            module =>
            {
                // A plan is computed even for a real deletion, so an empty match throws
                // NothingToDelete in both modes instead of reporting an empty success.
                var dryPreview = ArtifactDeletionAuthoring.Plan(module, request);
                if (!PlanHasDeletions(dryPreview))
                {
                    throw new InvalidOperationException(
                        "NothingToDelete: No matching domain artifacts. List project artifacts first, then pass entityNames and/or keywords from the open project plus hint with the user's request.");
                }

                // A dry run stops after the emptiness check and leaves the module unchanged.
                if (dryRun)
                {
                    return;
                }

                deletedPlan = ArtifactDeletionAuthoring.Delete(module, request);
            },
            module =>
            {
                // A dry run plans again on the module. A real run reports the plan that Delete
                // returned, or plans again if that plan was never set.
                var plan = dryRun
                    ? ArtifactDeletionAuthoring.Plan(module, request)
                    : deletedPlan ?? ArtifactDeletionAuthoring.Plan(module, request);

                return new
                {
                    plan,
                    message = dryRun
                        ? "Dry run: artifacts that would be deleted."
                        : "Artifacts deleted."
                };
            });
    }

    /// <summary>
    /// A selector counts only if its list has at least one entry or its prefix is not whitespace.
    /// </summary>
    private static bool HasAnySelector(ArtifactDeletionRequest request)
    {
        return request.EntityNames is { Count: > 0 } ||
               request.Keywords is { Count: > 0 } ||
               !string.IsNullOrWhiteSpace(request.NamePrefix);
    }

    /// <summary>
    /// Only these four categories count toward whether anything would be deleted.
    /// </summary>
    private static bool PlanHasDeletions(ArtifactDeletionPlan plan)
    {
        return plan.Entities.Count > 0 ||
               plan.Queries.Count > 0 ||
               plan.Wizards.Count > 0 ||
               plan.Screens.Count > 0;
    }

    /// <summary>
    /// Returns null when the property is missing or is not an array. For example, ["Order", 5, " ",
    /// "Customer"] becomes ["Order", "Customer"].
    /// </summary>
    private static string[]? GetStringArrayOptional(JsonElement args, string name)
    {
        if (!args.TryGetProperty(name, out var value) || value.ValueKind != JsonValueKind.Array)
        {
            return null;
        }

        return value.EnumerateArray()
            .Where(item => item.ValueKind == JsonValueKind.String)
            .Select(item => item.GetString())
            .Where(item => !string.IsNullOrWhiteSpace(item))
            .Select(item => item!)
            .ToArray();
    }
}
