/*
 * Handles the project-level MCP tools: create, open, summarise, validate, repair, save, reload and
 * export a project, switch the exported MCP host settings, and show a pending review.
 * GetDefinitions advertises each tool's name, description and JSON schema. Invoke routes those
 * same names to handler methods, so the two lists must be changed together. Handlers read
 * arguments from the JsonElement, hand the work to the shared authoring service, and wrap the
 * outcome in McpResultFactory success or error objects. The two mutating tools go through
 * CommitMutation with dryRun and confirmed flags, passing one lambda that edits the module and one
 * that shapes the reported result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Mcp.Authoring;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;

namespace SolveLix.CodeCruiser.Mcp.Tools;

/// <summary>
/// Registered as an MCP tool group; it holds no state of its own beyond the two injected services,
/// which it shares with the rest of the host.
/// </summary>
internal sealed class ProjectTools : IMcpToolGroup
{
    /// <summary>
    /// Every handler except ShowPendingReview goes through this service to resolve, load, change or
    /// persist the project.
    /// </summary>
    private readonly CodeCruiserAuthoringService _authoringService;
    /// <summary>
    /// Used only to check for and show the pending review of MCP changes.
    /// </summary>
    private readonly IMcpMutationReviewService _reviewService;

    public ProjectTools(CodeCruiserAuthoringService authoringService, IMcpMutationReviewService reviewService)
    {
        _authoringService = authoringService;
        _reviewService = reviewService;
    }

    /// <summary>
    /// Each schema is a raw JSON string, so a typo in it is not caught at compile time; only
    /// cc_project_create and cc_project_export declare required properties.
    /// </summary>
    public IEnumerable<McpToolDefinition> GetDefinitions() =>
    [
        new McpToolDefinition("cc_project_create", "Create a new empty .project folder, save it to disk, and open it in Desktop. Works when no project is open. projectPath may be full or relative to Mcp:AllowedProjectRoots.",
            "{ \"type\":\"object\", \"required\":[\"projectPath\"], \"properties\": { \"projectPath\": { \"type\":\"string\" }, \"moduleName\": { \"type\":\"string\" }, \"solutionName\": { \"type\":\"string\" }, \"databasePlatform\": { \"type\":\"string\" } } }"),
        new McpToolDefinition("cc_project_open", "Open current or explicit .project YAML folder.", "{ \"type\":\"object\", \"properties\": { \"projectPath\": { \"type\":\"string\" } } }"),
        new McpToolDefinition("cc_project_summary", "Get project summary counts.", "{ \"type\":\"object\", \"properties\": { \"projectPath\": { \"type\":\"string\" } } }"),
        new McpToolDefinition("cc_project_validate", "Validate current project model.", "{ \"type\":\"object\", \"properties\": { \"projectPath\": { \"type\":\"string\" } } }"),
        new McpToolDefinition("cc_repair_mcp_project_consistency", "Repair MCP-side data issues (screen group names, query Id, nav relations, Customer_Name paths, entity field sqlType from domain datatype).", "{ \"type\":\"object\", \"properties\": { \"projectPath\": { \"type\":\"string\" }, \"dryRun\": { \"type\":\"boolean\" }, \"confirmed\": { \"type\":\"boolean\" } } }"),
        new McpToolDefinition("cc_set_project_mcp", "Enable or update exported MCP host settings on the Module (same as designer MCP group: Mcp:Enabled, registry generation, query/write/schema tools). Does not change designer/export when the AI Functions MCP toggle is off — the call is rejected instead. The user can still set these properties in the designer.",
            "{ \"type\":\"object\", \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"enabled\": {\"type\":\"boolean\", \"description\":\"When true, turn on exported MCP host (Mcp:Enabled) and fill registries.\"}, \"dryRun\": {\"type\":\"boolean\"}, \"confirmed\": {\"type\":\"boolean\"} } }"),
        new McpToolDefinition("cc_project_save", "Save live Desktop project to YAML. Blocked while MCP review session is pending — use review dialog OK instead.", "{ \"type\":\"object\", \"properties\": { \"projectPath\": { \"type\":\"string\" } } }"),
        new McpToolDefinition("cc_project_reload", "Reload and revalidate project.", "{ \"type\":\"object\", \"properties\": { \"projectPath\": { \"type\":\"string\" } } }"),
        new McpToolDefinition("cc_mcp_show_pending_review", "Open the Desktop review of the MCP changes waiting in the draft (once, at the end of the steps).", "{ \"type\":\"object\", \"properties\": {} }"),
        new McpToolDefinition("cc_project_export", "Export project sources using active export module.", "{ \"type\":\"object\", \"required\": [\"exportPath\"], \"properties\": { \"projectPath\": { \"type\":\"string\" }, \"exportPath\": { \"type\":\"string\" } } }")
    ];

    /// <summary>
    /// An unknown tool name throws instead of returning an error result, so the caller must be
    /// ready to handle the exception.
    /// </summary>
    public object Invoke(string toolName, JsonElement arguments) => toolName switch
    {
        "cc_project_create" => Create(arguments),
        "cc_project_open" => Open(arguments),
        "cc_project_summary" => Summary(arguments),
        "cc_project_validate" => Validate(arguments),
        "cc_repair_mcp_project_consistency" => RepairConsistency(arguments),
        "cc_set_project_mcp" => SetProjectMcp(arguments),
        "cc_project_save" => Save(arguments),
        "cc_project_reload" => Reload(arguments),
        "cc_project_export" => Export(arguments),
        "cc_mcp_show_pending_review" => ShowPendingReview(),
        _ => throw new InvalidOperationException($"Unknown project tool '{toolName}'.")
    };


    /// <summary>
    /// Only McpToolException is turned into an error result; any other exception from argument
    /// parsing or creation propagates out of Invoke.
    /// </summary>
    public object Create(JsonElement args)
    {
        try
        {
            var projectPath = McpJsonArguments.GetRequiredString(args, "projectPath");
            var moduleName = McpJsonArguments.GetOptionalString(args, "moduleName");
            var solutionName = McpJsonArguments.GetOptionalString(args, "solutionName");
            var databasePlatform = McpJsonArguments.GetOptionalString(args, "databasePlatform");

            // Missing optional arguments arrive as whatever GetOptionalString returns for an
            // absent key, and CreateProject decides what to use in their place.
            var solution = _authoringService.CreateProject(projectPath, moduleName, solutionName, databasePlatform);

            // The result echoes the new module's McpAppsettingsEnabled flag, so the caller can see
            // whether the exported MCP host starts switched on.
            return McpResultFactory.Success("cc_project_create", changeApplied: false,
                result: new
                {
                    solutionPath = solution.SolutionPath,
                    moduleName = solution.Module.Name,
                    created = true,
                    mcpAppsettingsEnabled = solution.Module.McpAppsettingsEnabled
                });
        }
        catch (McpToolException ex)
        {
            return McpResultFactory.Error(ex.Code, ex.Message, ex.Details);
        }
    }

    public object Open(JsonElement args)
    {
        try
        {
            var path = McpJsonArguments.GetOptionalString(args, "projectPath");
            // With no projectPath, EnsureProjectLoaded chooses which project to use, which makes
            // this the way to fetch the current project's path and module name.
            var solution = _authoringService.EnsureProjectLoaded(path);
            return McpResultFactory.Success("cc_project_open", changeApplied: false,
                result: new { solutionPath = solution.SolutionPath, moduleName = solution.Module.Name });
        }
        catch (McpToolException ex)
        {
            return McpResultFactory.Error(ex.Code, ex.Message, ex.Details);
        }
    }

    public object Validate(JsonElement args)
    {
        // There is no try/catch here, so an McpToolException from resolving the solution reaches
        // the caller of Invoke rather than becoming an error result.
        var path = McpJsonArguments.GetOptionalString(args, "projectPath");
        var solution = _authoringService.GetEffectiveSolution(path);
        var validation = _authoringService.Validate(solution);
        // The two positional nulls leave the middle parameters unset, and the validation payload
        // goes in as the final argument.
        return McpResultFactory.Success("cc_project_validate", changeApplied: false, null, null,
            _authoringService.BuildValidationPayload(validation));
    }

    public object Summary(JsonElement args)
    {
        // Array arguments are rejected up front with a hint about the expected shape, before any
        // property lookup is tried on them.
        if (args.ValueKind == JsonValueKind.Array)
        {
            return McpResultFactory.Error(
                "InvalidArguments",
                "cc_project_summary expects a JSON object, not an array. Use {} or { \"projectPath\": \"...\" }.");
        }

        var path = McpJsonArguments.GetOptionalString(args, "projectPath");
        var solution = _authoringService.GetEffectiveSolution(path);
        var module = solution.Module;
        // screenGroups counts screens rather than groups: two groups holding 3 and 4 screens
        // report 7.
        return McpResultFactory.Success("cc_project_summary", changeApplied: false,
            result: new
            {
                moduleName = module.Name,
                dataObjects = module.DataObjects.Count,
                dataQueries = module.DataQueries.Count,
                wizards = module.Wizards.Count,
                screenGroups = module.ScreenGroups.Sum(g => g.Screens.Count),
                enums = module.Enums.Count,
                customTypes = module.CustomTypes.Count,
                serverActions = module.ServerActionServices.Count,
                clientActions = module.ClientActionServices.Count
            });
    }

    public object Save(JsonElement args)
    {
        try
        {
            // GetString gives null for a JSON null but throws for a number or boolean, and
            // TryGetProperty throws if the arguments are not an object.
            var path = args.TryGetProperty("projectPath", out var pathElement) ? pathElement.GetString() : null;
            _authoringService.SaveProject(path);
            // After the save, the project is resolved again only to report its path.
            var solution = _authoringService.EnsureProjectLoaded(path);
            return McpResultFactory.Success("cc_project_save", changeApplied: false, result: new { solutionPath = solution.SolutionPath });
        }
        catch (McpToolException ex)
        {
            return McpResultFactory.Error(ex.Code, ex.Message, ex.Details);
        }
    }

    public object Reload(JsonElement args)
    {
        try
        {
            var path = args.TryGetProperty("projectPath", out var pathElement) ? pathElement.GetString() : null;
            // ReloadProject returns the re-read solution, and its path is reported back.
            var solution = _authoringService.ReloadProject(path);
            return McpResultFactory.Success("cc_project_reload", changeApplied: false, result: new { solutionPath = solution.SolutionPath });
        }
        catch (McpToolException ex)
        {
            return McpResultFactory.Error(ex.Code, ex.Message, ex.Details);
        }
    }

    public object Export(JsonElement args)
    {
        var path = args.TryGetProperty("projectPath", out var pathElement) ? pathElement.GetString() : null;
        // A missing exportPath makes GetProperty throw a KeyNotFoundException; only an explicit
        // JSON null reaches the ?? throw.
        var exportPath = args.GetProperty("exportPath").GetString() ?? throw new InvalidOperationException("exportPath is required.");
        var solution = _authoringService.EnsureProjectLoaded(path);
        // Whatever Export returns is passed through unchanged as the result, and no exception is
        // converted to an error result here.
        var result = _authoringService.Export(solution, exportPath);
        return McpResultFactory.Success("cc_project_export", changeApplied: false, result: result);
    }

    private object ShowPendingReview()
    {
        // Without a pending session there is nothing to show, so an error result is returned and
        // the dialog is not opened.
        if (!_reviewService.HasPendingSession)
        {
            return McpResultFactory.Error("NoPendingReview", "No MCP changes are waiting for review.");
        }

        _reviewService.ShowPendingReviewDialogNow();
        return McpResultFactory.Success("cc_mcp_show_pending_review", changeApplied: false, result: new { reviewRequested = true });
    }

    private object SetProjectMcp(JsonElement args)
    {
        var projectPath = McpJsonArguments.GetOptionalString(args, "projectPath");
        // The defaults make a bare {} call a preview of switching the host on: enabled true,
        // dryRun true, confirmed false.
        var enabled = McpJsonArguments.GetBool(args, "enabled", defaultValue: true);
        var dryRun = McpJsonArguments.GetBool(args, "dryRun", defaultValue: true);
        var confirmed = McpJsonArguments.GetBool(args, "confirmed", defaultValue: false);
        // CommitMutation receives the change as a lambda, so whether ApplyExportedMcpHost actually
        // touches the module is decided by dryRun and confirmed inside that service.
        return _authoringService.CommitMutation(
            "cc_set_project_mcp",
            dryRun,
            confirmed,
            projectPath,
            module => ApplyExportedMcpHost(module, enabled),
            module => new
            {
                mcpAppsettingsEnabled = module.McpAppsettingsEnabled,
                exportMcpRegistriesFromDomain = module.ExportMcpRegistriesFromDomain,
                mcpAppsettingsEnableWriteTools = module.McpAppsettingsEnableWriteTools,
                mcpAppsettingsEnableQueryTools = module.McpAppsettingsEnableQueryTools,
                mcpAppsettingsEnableSchemaTools = module.McpAppsettingsEnableSchemaTools
            });
    }

    /// <summary>
    /// Enabling turns on the host flag and all five related options. Disabling clears only
    /// McpAppsettingsEnabled and leaves the other flags as they were, so re-enabling later sets
    /// them all to true again.
    /// </summary>
    internal static void ApplyExportedMcpHost(CodeCruiser.Data.Module module, bool enabled)
    {
        module.McpAppsettingsEnabled = enabled;
        if (!enabled)
        {
            // Returning early here is what keeps the registry and tool flags untouched when the
            // host is switched off.
            return;
        }

        module.ExportMcpRegistriesFromDomain = true;
        module.McpAppsettingsEnableWriteTools = true;
        module.McpAppsettingsEnableQueryTools = true;
        module.McpAppsettingsEnableSchemaTools = true;
        module.McpAppsettingsAllowActions = true;
    }

    private object RepairConsistency(JsonElement args)
    {
        var projectPath = args.TryGetProperty("projectPath", out var pathElement) ? pathElement.GetString() : null;
        // Only a real JSON boolean is honoured; a missing value or a string such as "false" leaves
        // dryRun at true.
        var dryRun = args.TryGetProperty("dryRun", out var dry)
            && (dry.ValueKind is JsonValueKind.True or JsonValueKind.False)
            ? dry.GetBoolean()
            : true;
        // confirmed is true only for a literal JSON true; a missing value, the string "true" or
        // any other kind yields false, because the && chain stops early.
        var confirmed = args.TryGetProperty("confirmed", out var confirmedKind)
            && (confirmedKind.ValueKind is JsonValueKind.True or JsonValueKind.False)
            && confirmedKind.GetBoolean();
        // The result lambda ignores the module and always reports repaired = true; the actual
        // repair is done by RepairProjectConsistency in the authoring service.
        return _authoringService.CommitMutation(
            "cc_repair_mcp_project_consistency",
            dryRun,
            confirmed,
            projectPath,
            module => _authoringService.RepairProjectConsistency(module),
            _ => new { repaired = true });
    }
}
