/*
 * Exposes action authoring for a module as MCP tools. GetDefinitions advertises each tool name
 * with a JSON input schema, and Invoke routes a tool name to a private handler. Read-only handlers
 * load the module through GetModule and wrap a projection in McpResultFactory.Success. Mutating
 * handlers first read and validate their arguments, then hand CommitMutation a lambda that edits
 * the module it is given, with dryRun defaulting to true and confirmed to false. ResolveAction is
 * shared by the describe, parameter and condition tools, and the three Get helpers read the JSON
 * argument object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Mcp.Authoring;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contexts;

namespace SolveLix.CodeCruiser.Mcp.Tools;

internal sealed class ActionTools : IMcpToolGroup
{
    /// <summary>
    /// Every module load and commit goes through this service; the class keeps no module or
    /// per-call state of its own, so handlers share nothing between calls.
    /// </summary>
    private readonly CodeCruiserAuthoringService _authoringService;

    public ActionTools(CodeCruiserAuthoringService authoringService)
    {
        _authoringService = authoringService;
    }

    public IEnumerable<McpToolDefinition> GetDefinitions()
    {
        // The schemas are raw JSON strings and are not checked against the handlers; each
        // "required" list matches the arguments its handler reads with GetRequired, so adding or
        // dropping a required argument means editing both places.
        return
        [
            new("cc_list_client_actions", "List client action services/actions.", "{ \"type\":\"object\", \"properties\": { \"projectPath\": {\"type\":\"string\"} } }"),
            new("cc_list_server_actions", "List server action services/actions.", "{ \"type\":\"object\", \"properties\": { \"projectPath\": {\"type\":\"string\"} } }"),
            new("cc_describe_action", "Describe action.", "{ \"type\":\"object\", \"required\":[\"serviceName\",\"actionName\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"serviceName\": {\"type\":\"string\"}, \"actionName\": {\"type\":\"string\"}, \"scope\": {\"type\":\"string\"} } }"),
            new("cc_create_server_action_service", "Create server action service.", "{ \"type\":\"object\", \"required\":[\"serviceName\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"serviceName\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }"),
            new("cc_create_server_action", "Create server action.", "{ \"type\":\"object\", \"required\":[\"serviceName\",\"actionName\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"serviceName\": {\"type\":\"string\"}, \"actionName\": {\"type\":\"string\"}, \"title\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }"),
            new("cc_create_client_action_service", "Create client action service.", "{ \"type\":\"object\", \"required\":[\"serviceName\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"serviceName\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }"),
            new("cc_create_client_action", "Create client action.", "{ \"type\":\"object\", \"required\":[\"serviceName\",\"actionName\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"serviceName\": {\"type\":\"string\"}, \"actionName\": {\"type\":\"string\"}, \"title\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }"),
            new("cc_add_action_param", "Add action parameter.", "{ \"type\":\"object\", \"required\":[\"serviceName\",\"actionName\",\"paramName\",\"datatype\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"serviceName\": {\"type\":\"string\"}, \"actionName\": {\"type\":\"string\"}, \"scope\": {\"type\":\"string\"}, \"paramName\": {\"type\":\"string\"}, \"datatype\": {\"type\":\"string\"}, \"payload\":{\"type\":\"boolean\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }"),
            new("cc_add_action_condition", "Set action canExec condition.", "{ \"type\":\"object\", \"required\":[\"serviceName\",\"actionName\",\"condition\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"serviceName\": {\"type\":\"string\"}, \"actionName\": {\"type\":\"string\"}, \"scope\": {\"type\":\"string\"}, \"condition\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }"),
            new("cc_create_action_context", "Create client/server context.", "{ \"type\":\"object\", \"required\":[\"contextName\",\"scope\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"contextName\": {\"type\":\"string\"}, \"scope\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }"),
            new("cc_bind_action_to_screen", "Bind server action to screen as CustomServer action.", "{ \"type\":\"object\", \"required\":[\"screenName\",\"serviceName\",\"actionName\"], \"properties\": { \"projectPath\": {\"type\":\"string\"}, \"screenName\": {\"type\":\"string\"}, \"serviceName\": {\"type\":\"string\"}, \"actionName\": {\"type\":\"string\"}, \"title\": {\"type\":\"string\"}, \"dryRun\":{\"type\":\"boolean\"}, \"confirmed\":{\"type\":\"boolean\"} } }"),
            new("cc_list_actions_catalog", "List action codes (entity CRUD, status changes, server actions) for allowlists.", "{ \"type\":\"object\", \"properties\": { \"projectPath\": {\"type\":\"string\"} } }")
        ];
    }

    public object Invoke(string toolName, JsonElement arguments)
    {
        // Names here must match GetDefinitions exactly, because the match is case-sensitive; an
        // unknown name throws InvalidOperationException rather than an McpToolException with a
        // code.
        return toolName switch
        {
            "cc_list_client_actions" => List(arguments, true),
            "cc_list_server_actions" => List(arguments, false),
            "cc_describe_action" => Describe(arguments),
            "cc_create_server_action_service" => CreateServerService(arguments),
            "cc_create_server_action" => CreateServerAction(arguments),
            "cc_create_client_action_service" => CreateClientService(arguments),
            "cc_create_client_action" => CreateClientAction(arguments),
            "cc_add_action_param" => AddParam(arguments),
            "cc_add_action_condition" => AddCondition(arguments),
            "cc_create_action_context" => CreateContext(arguments),
            "cc_bind_action_to_screen" => Bind(arguments),
            "cc_list_actions_catalog" => ListCatalog(arguments),
            _ => throw new InvalidOperationException($"Unknown action tool '{toolName}'."),
        };
    }

    /// <summary>
    /// The client flag picks ClientActionServices or ServerActionServices, and each service becomes
    /// { service, actions } with only the implementation names; projectPath may be null when
    /// omitted, and the out value from GetModule is discarded.
    /// </summary>
    private object List(JsonElement args, bool client)
    {
        var module = _authoringService.GetModule(GetString(args, "projectPath"), out _);
        IEnumerable<object> items = client
            ? module.ClientActionServices.Select(s => new { service = s.Name, actions = s.Implementations.Select(a => a.Name).ToArray() })
            : module.ServerActionServices.Select(s => new { service = s.Name, actions = s.Implementations.Select(a => a.Name).ToArray() });
        // The tool name in the result is chosen from the same flag, so the response is labeled
        // with whichever of the two list tools was invoked.
        return McpResultFactory.Success(client ? "cc_list_client_actions" : "cc_list_server_actions", false, data: items.ToArray());
    }

    private object ListCatalog(JsonElement args)
    {
        var module = _authoringService.GetModule(GetString(args, "projectPath"), out _);
        // Kind is sent through ToString so the entry carries the enum member's name rather than
        // its numeric value.
        return McpResultFactory.Success("cc_list_actions_catalog", false, data: ActionCatalogBuilder.Build(module)
            .Select(e => new { code = e.Code, title = e.Title, kind = e.Kind.ToString(), entityName = e.EntityName })
            .ToArray());
    }

    private object Describe(JsonElement args)
    {
        var module = _authoringService.GetModule(GetString(args, "projectPath"), out _);
        // scope is optional; without "client" the server services are searched first, and a miss
        // in both throws ActionNotFound before any result is built.
        var action = ResolveAction(module, GetRequired(args, "serviceName"), GetRequired(args, "actionName"), GetString(args, "scope"));
        return McpResultFactory.Success("cc_describe_action", false, data: new
        {
            name = action.Name,
            displayName = action.DisplayName,
            condition = action.CanExecuteClause,
            parameters = action.Parameters.Select(p => new { name = p.Name, datatype = p.DataType, payload = p.SendAsContent }).ToArray()
        });
    }

    private object CreateServerService(JsonElement args)
    {
        var p = GetString(args, "projectPath");
        var serviceName = GetRequired(args, "serviceName");
        // Arguments are read before CommitMutation, so a missing serviceName fails with
        // InvalidArguments without loading the module; omitted or non-boolean dryRun and confirmed
        // become true and false.
        return _authoringService.CommitMutation("cc_create_server_action_service", GetBool(args, "dryRun", true), GetBool(args, "confirmed", false), p, module => _authoringService.CreateServerActionService(module, serviceName));
    }

    private object CreateServerAction(JsonElement args)
    {
        var p = GetString(args, "projectPath");
        var serviceName = GetRequired(args, "serviceName");
        var actionName = GetRequired(args, "actionName");
        // title is optional and passed on as null when absent, unlike Bind, which falls back to
        // actionName.
        var title = GetString(args, "title");
        return _authoringService.CommitMutation("cc_create_server_action", GetBool(args, "dryRun", true), GetBool(args, "confirmed", false), p, module =>
        {
            // The action is added to whatever CreateServerActionService returns for serviceName,
            // so this tool runs the service-creation step as well as the action step inside one
            // mutation.
            var service = _authoringService.CreateServerActionService(module, serviceName);
            _authoringService.CreateServerAction(service, actionName, title);
        });
    }

    private object CreateClientService(JsonElement args)
    {
        var p = GetString(args, "projectPath");
        var serviceName = GetRequired(args, "serviceName");
        return _authoringService.CommitMutation("cc_create_client_action_service", GetBool(args, "dryRun", true), GetBool(args, "confirmed", false), p, module => _authoringService.CreateClientActionService(module, serviceName));
    }

    private object CreateClientAction(JsonElement args)
    {
        var p = GetString(args, "projectPath");
        var serviceName = GetRequired(args, "serviceName");
        var actionName = GetRequired(args, "actionName");
        var title = GetString(args, "title");
        return _authoringService.CommitMutation("cc_create_client_action", GetBool(args, "dryRun", true), GetBool(args, "confirmed", false), p, module =>
        {
            // Same pairing as the server tool: the client service is obtained through
            // CreateClientActionService, then the action is added to it in the same mutation.
            var service = _authoringService.CreateClientActionService(module, serviceName);
            _authoringService.CreateClientAction(service, actionName, title);
        });
    }

    private object AddParam(JsonElement args)
    {
        var p = GetString(args, "projectPath");
        var serviceName = GetRequired(args, "serviceName");
        var actionName = GetRequired(args, "actionName");
        var paramName = GetRequired(args, "paramName");
        var datatype = GetRequired(args, "datatype");
        // payload defaults to true when omitted, unlike dryRun's partner confirmed; Describe
        // reports a parameter's SendAsContent under the same name payload.
        var payload = GetBool(args, "payload", true);
        var scope = GetString(args, "scope");

        return _authoringService.CommitMutation("cc_add_action_param", GetBool(args, "dryRun", true), GetBool(args, "confirmed", false), p, module =>
        {
            // The action is resolved inside the lambda against the module CommitMutation supplies,
            // so the object edited belongs to the module being committed; a miss throws
            // ActionNotFound from within the mutation.
            var action = ResolveAction(module, serviceName, actionName, scope);
            _authoringService.AddActionParameter(module, action, paramName, datatype, payload);
        });
    }

    private object AddCondition(JsonElement args)
    {
        var p = GetString(args, "projectPath");
        var serviceName = GetRequired(args, "serviceName");
        var actionName = GetRequired(args, "actionName");
        var condition = GetRequired(args, "condition");
        var scope = GetString(args, "scope");
        return _authoringService.CommitMutation("cc_add_action_condition", GetBool(args, "dryRun", true), GetBool(args, "confirmed", false), p, module =>
        {
            var action = ResolveAction(module, serviceName, actionName, scope);
            // Assigning replaces any earlier CanExecuteClause outright; nothing is combined with
            // an existing condition.
            action.CanExecuteClause = condition;
        });
    }

    private object CreateContext(JsonElement args)
    {
        var p = GetString(args, "projectPath");
        var contextName = GetRequired(args, "contextName");
        var scope = GetRequired(args, "scope");

        return _authoringService.CommitMutation("cc_create_action_context", GetBool(args, "dryRun", true), GetBool(args, "confirmed", false), p, module =>
        {
            // Only "server" in any case selects server contexts; every other scope value, such as
            // "client" or "srv", creates a client context. Names compare case-insensitively, so an
            // existing "Orders" makes "orders" a silent no-op rather than an error.
            if (string.Equals(scope, "server", StringComparison.OrdinalIgnoreCase))
            {
                if (!module.ServerContexts.Any(c => string.Equals(c.Name, contextName, StringComparison.OrdinalIgnoreCase)))
                {
                    module.ServerContexts.Add(new ServerGlobalContext { Name = contextName });
                }
            }
            else if (!module.ClientContexts.Any(c => string.Equals(c.Name, contextName, StringComparison.OrdinalIgnoreCase)))
            {
                module.ClientContexts.Add(new ClientGlobalContext { Name = contextName });
            }
        });
    }

    private object Bind(JsonElement args)
    {
        var p = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var serviceName = GetRequired(args, "serviceName");
        var actionName = GetRequired(args, "actionName");
        // A title that is absent or not a JSON string falls back to actionName, so a bound action
        // always has a non-null title.
        var title = GetString(args, "title") ?? actionName;

        return _authoringService.CommitMutation("cc_bind_action_to_screen", GetBool(args, "dryRun", true), GetBool(args, "confirmed", false), p, module =>
        {
            // Screens are searched across all screen groups case-insensitively, and the first
            // match wins if two groups hold screens with the same name; no match throws
            // ScreenNotFound.
            var screen = module.ScreenGroups.SelectMany(g => g.Screens).FirstOrDefault(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase))
                    ?? throw new McpToolException("ScreenNotFound", $"Screen '{screenName}' not found.");
            _authoringService.BindServerActionToScreen(module, screen, serviceName, actionName, title);
        });
    }

    /// <summary>
    /// A null scope or any value other than "client" searches server services first and falls back
    /// to client ones; "client" skips the server search. Example: scope "server", no server match,
    /// but a client service holds the action, so the client action is returned. Only the first
    /// service matching serviceName is examined, and a missing service yields null through ?.
    /// instead of throwing.
    /// </summary>
    private static ActionImplementation ResolveAction(Data.Module module, string serviceName, string actionName, string? scope)
    {
        if (!string.Equals(scope, "client", StringComparison.OrdinalIgnoreCase))
        {
            var server = module.ServerActionServices.FirstOrDefault(s => string.Equals(s.Name, serviceName, StringComparison.OrdinalIgnoreCase))
                         ?.Implementations.FirstOrDefault(a => string.Equals(a.Name, actionName, StringComparison.OrdinalIgnoreCase));
            if (server is not null)
            {
                return server;
            }
        }

        var client = module.ClientActionServices.FirstOrDefault(s => string.Equals(s.Name, serviceName, StringComparison.OrdinalIgnoreCase))
                     ?.Implementations.FirstOrDefault(a => string.Equals(a.Name, actionName, StringComparison.OrdinalIgnoreCase));
        if (client is null)
        {
            throw new McpToolException("ActionNotFound", $"Action '{serviceName}.{actionName}' not found.");
        }

        return client;
    }

    private static string GetRequired(JsonElement args, string name)
    {
        // A property that is present but not a string, such as the number 5 or null, is reported
        // as missing with the same InvalidArguments message.
        if (!args.TryGetProperty(name, out var value) || value.ValueKind != JsonValueKind.String)
        {
            throw new McpToolException("InvalidArguments", $"'{name}' is required.");
        }

        // The value kind was checked to be String, so GetString returns a non-null string and the
        // null-forgiving operator only silences the analyzer.
        return value.GetString()!;
    }

    private static string? GetString(JsonElement args, string name)
    {
        // Absent, null and non-string values all yield null, so callers cannot tell an omitted
        // optional argument from one of the wrong type.
        return args.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
    }

    private static bool GetBool(JsonElement args, string name, bool defaultValue)
    {
        // Only JSON true and false are accepted; the string "false" or the number 0 falls back to
        // defaultValue, so dryRun: "false" still leaves dryRun at its default of true.
        return args.TryGetProperty(name, out var value) && (value.ValueKind == JsonValueKind.True || value.ValueKind == JsonValueKind.False)
            ? value.GetBoolean()
            : defaultValue;
    }
}
