/*
 * Exposes query authoring as a group of MCP tools that list, describe, create, extend, filter and
 * validate the data queries of a module. GetDefinitions advertises each tool's name and JSON input
 * schema, and Invoke routes a call by that same name to a private handler. Read-only handlers load
 * the module through the authoring service and build a result directly. Mutating handlers pass
 * their read arguments to CommitMutation as a change callback and, except the filter tool, a
 * result callback. Queries are always found by case-insensitive name, and argument parsing is
 * lenient for optional values but throws McpToolException for missing required strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Mcp.Authoring;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Mcp.Tools
{
    /// <summary>
    /// Stateless apart from the authoring service, so one instance can serve any number of calls;
    /// every handler re-reads the module from the project path it is given.
    /// </summary>
    internal sealed class QueryTools : IMcpToolGroup
    {
        /// <summary>
        /// Every module lookup, query change and commit made by this group goes through this one
        /// service.
        /// </summary>
        private readonly CodeCruiserAuthoringService _authoringService;

        public QueryTools(CodeCruiserAuthoringService authoringService)
        {
            _authoringService = authoringService;
        }

        /// <summary>
        /// Each required array in these schemas names exactly the arguments its handler reads with
        /// GetRequired, and projectPath is optional in all eight, so the schemas and handlers must
        /// be edited together.
        /// </summary>
        public IEnumerable<McpToolDefinition> GetDefinitions()
        {
            return new[]
            {
                new McpToolDefinition(
                    name: "cc_list_queries",
                    description: "List queries.",
                    inputSchemaJson: """{ "type":"object", "properties": { "projectPath": {"type":"string"} } }"""),
                new McpToolDefinition(
                    name: "cc_describe_query",
                    description: "Describe query.",
                    inputSchemaJson: """{ "type":"object", "required":["queryName"], "properties": { "projectPath": {"type":"string"}, "queryName": {"type":"string"} } }"""),
                new McpToolDefinition(
                    name: "cc_create_query",
                    description: "Create query from source entity. When fields is omitted, all entity plain fields are added automatically.",
                    inputSchemaJson: """{ "type":"object", "required":["queryName","sourceEntity"], "properties": { "projectPath": {"type":"string"}, "queryName": {"type":"string"}, "sourceEntity": {"type":"string"}, "fields":{"type":"array", "items": {"type":"string"}}, "filter":{"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
                new McpToolDefinition(
                    name: "cc_sync_query_fields_from_entity",
                    description: "Add missing path fields to query from its primary entity (all plain fields except Id).",
                    inputSchemaJson: """{ "type":"object", "required":["queryName"], "properties": { "projectPath": {"type":"string"}, "queryName": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
                new McpToolDefinition(
                    name: "cc_add_query_path_field",
                    description: "Add path field to query.",
                    inputSchemaJson: """{ "type":"object", "required":["queryName","path"], "properties": { "projectPath": {"type":"string"}, "queryName": {"type":"string"}, "path": {"type":"string"}, "fieldName":{"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
                new McpToolDefinition(
                    name: "cc_add_query_expression_field",
                    description: "Add expression field to query.",
                    inputSchemaJson: """{ "type":"object", "required":["queryName","fieldName","expression","datatype"], "properties": { "projectPath": {"type":"string"}, "queryName": {"type":"string"}, "fieldName": {"type":"string"}, "expression": {"type":"string"}, "datatype": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
                new McpToolDefinition(
                    name: "cc_add_query_filter",
                    description: "Set query filter.",
                    inputSchemaJson: """{ "type":"object", "required":["queryName","filter"], "properties": { "projectPath": {"type":"string"}, "queryName": {"type":"string"}, "filter": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
                new McpToolDefinition(
                    name: "cc_validate_query_paths",
                    description: "Validate query path fields.",
                    inputSchemaJson: """{ "type":"object", "required":["queryName"], "properties": { "projectPath": {"type":"string"}, "queryName": {"type":"string"} } }""")
            };
        }

        /// <summary>
        /// Names here must match the definitions above; a name not listed throws
        /// InvalidOperationException rather than McpToolException, so it is not reported with a
        /// tool error code.
        /// </summary>
        public object Invoke(string toolName, JsonElement arguments)
        {
            return toolName switch
            {
                "cc_list_queries" => List(arguments),
                "cc_describe_query" => Describe(arguments),
                "cc_create_query" => Create(arguments),
                "cc_sync_query_fields_from_entity" => SyncFromEntity(arguments),
                "cc_add_query_path_field" => AddPath(arguments),
                "cc_add_query_expression_field" => AddExpression(arguments),
                "cc_add_query_filter" => AddFilter(arguments),
                "cc_validate_query_paths" => Validate(arguments),
                _ => throw new InvalidOperationException($"Unknown query tool '{toolName}'.")
            };
        }

        /// <summary>
        /// The out value from GetModule is discarded, and a missing projectPath is passed on as
        /// null.
        /// </summary>
        private object List(JsonElement args)
        {
            var module = _authoringService.GetModule(GetString(args, "projectPath"), out _);
            // Each query becomes a summary of its name, its primary entity name (null when it has
            // none) and its property names in stored order.
            return McpResultFactory.Success(
                "cc_list_queries",
                false,
                data: module.DataQueries.Select(q => new
                {
                    name = q.Name,
                    primaryEntity = q.PrimaryEntity?.Name,
                    properties = q.Properties.Select(p => p.Name).ToArray()
                }).ToArray());
        }

        /// <summary>
        /// Unlike List, this also reports the filter, and gives each property's runtime class name
        /// as propertyType, which tells path fields from expression fields.
        /// </summary>
        private object Describe(JsonElement args)
        {
            var module = _authoringService.GetModule(GetString(args, "projectPath"), out _);
            var query = ResolveQuery(module, GetRequired(args, "queryName"));

            return McpResultFactory.Success(
                "cc_describe_query",
                false,
                data: new
                {
                    name = query.Name,
                    primaryEntity = query.PrimaryEntity?.Name,
                    filter = query.Filter,
                    properties = query.Properties.Select(p => new
                    {
                        name = p.Name,
                        propertyType = p.GetType().Name
                    }).ToArray()
                });
        }

        /// <summary>
        /// The tool name, the dryRun and confirmed flags, the project path and two callbacks all go
        /// to CommitMutation: the first callback changes the module and the second builds the
        /// reported result.
        /// </summary>
        private object Create(JsonElement args)
        {
            var projectPath = GetString(args, "projectPath");
            var queryName = GetRequired(args, "queryName");
            var sourceEntity = GetRequired(args, "sourceEntity");
            var filter = GetString(args, "filter");
            // These defaults are what CommitMutation receives when a caller omits dryRun or sends
            // something other than a JSON boolean, as GetBool shows.
            var dryRun = GetBool(args, "dryRun", defaultValue: true);
            var confirmed = GetBool(args, "confirmed", defaultValue: false);

            return _authoringService.CommitMutation(
                "cc_create_query",
                dryRun,
                confirmed,
                projectPath,
                module =>
                {
                    var query = _authoringService.CreateQuery(module, queryName, sourceEntity);
                    // A filter that is null, empty or only whitespace leaves the new query's
                    // filter untouched.
                    if (!string.IsNullOrWhiteSpace(filter))
                    {
                        query.Filter = filter;
                    }

                    var fieldsAdded = 0;
                    // Explicit fields win only when the array holds at least one string; an
                    // absent, non-array, empty or all-non-string value falls through to populating
                    // every plain field from the source entity.
                    if (args.TryGetProperty("fields", out var fields)
                        && fields.ValueKind == JsonValueKind.Array
                        && fields.EnumerateArray().Any(f => f.ValueKind == JsonValueKind.String))
                    {
                        // Non-string items are skipped, so ["Name", 5, "City"] adds the two path
                        // fields "Name" and "City" in that order.
                        foreach (var field in fields.EnumerateArray().Where(f => f.ValueKind == JsonValueKind.String))
                        {
                            _authoringService.AddQueryPathField(query, field.GetString()!);
                            fieldsAdded++;
                        }
                    }
                    else
                    {
                        fieldsAdded = _authoringService.PopulateQueryFieldsFromEntity(query);
                    }

                    return;
                },
                module =>
                {
                    // The reported fieldsAdded is the query's total property count after the
                    // change, found again by case-insensitive name, or 0 if no query of that name
                    // is present.
                    var query = module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, queryName, StringComparison.OrdinalIgnoreCase));
                    return new { queryName, fieldsAdded = query?.Properties.Count ?? 0 };
                });
        }

        private object SyncFromEntity(JsonElement args)
        {
            var projectPath = GetString(args, "projectPath");
            var queryName = GetRequired(args, "queryName");
            var dryRun = GetBool(args, "dryRun", defaultValue: true);
            var confirmed = GetBool(args, "confirmed", defaultValue: false);

            return _authoringService.CommitMutation(
                "cc_sync_query_fields_from_entity",
                dryRun,
                confirmed,
                projectPath,
                module =>
                {
                    // ResolveQuery throws QueryNotFound here when the name does not match, before
                    // any field is added.
                    var query = ResolveQuery(module, queryName);
                    _authoringService.PopulateQueryFieldsFromEntity(query);
                    return;
                },
                module =>
                {
                    var query = ResolveQuery(module, queryName);
                    // fieldCount is the total number of fields after the sync, not how many it
                    // added.
                    return new { queryName, fieldCount = query.Properties.Count };
                });
        }

        private object AddPath(JsonElement args)
        {
            var projectPath = GetString(args, "projectPath");
            var queryName = GetRequired(args, "queryName");
            var path = GetRequired(args, "path");
            var fieldName = GetString(args, "fieldName");
            var dryRun = GetBool(args, "dryRun", defaultValue: true);
            var confirmed = GetBool(args, "confirmed", defaultValue: false);

            return _authoringService.CommitMutation(
                "cc_add_query_path_field",
                dryRun,
                confirmed,
                projectPath,
                module =>
                {
                    var query = ResolveQuery(module, queryName);
                    // The navigation form is used only when the path has an underscore, no dot,
                    // and a fieldName was given. Anything else, including a dotted path, goes
                    // through the plain path call.
                    if (path.Contains('_') && !path.Contains('.') && fieldName != null)
                    {
                        // The split is at the first underscore: "Customer_Name" gives navigation
                        // "Customer" and display name "Name", and "A_B_C" gives "A" and "B_C".
                        var screenNameEnd = path.IndexOf('_');
                        var navigation = path.Substring(0, screenNameEnd);
                        var displayName = path.Substring(screenNameEnd + 1);
                        _authoringService.AddQueryNavigationDisplayField(query, navigation, displayName, fieldName);
                    }
                    else
                    {
                        _authoringService.AddQueryPathField(query, path, fieldName);
                    }
                },
                _ => new { queryName, path });
        }

        private object AddExpression(JsonElement args)
        {
            var projectPath = GetString(args, "projectPath");
            var queryName = GetRequired(args, "queryName");
            var fieldName = GetRequired(args, "fieldName");
            var expression = GetRequired(args, "expression");
            var datatype = GetRequired(args, "datatype");
            var dryRun = GetBool(args, "dryRun", defaultValue: true);
            var confirmed = GetBool(args, "confirmed", defaultValue: false);

            return _authoringService.CommitMutation(
                "cc_add_query_expression_field",
                dryRun,
                confirmed,
                projectPath,
                module =>
                {
                    var query = ResolveQuery(module, queryName);
                    // The module is passed along with the query, and the datatype string is handed
                    // on as the caller sent it.
                    _authoringService.AddQueryExpressionField(module, query, fieldName, expression, datatype);
                    return;
                },
                _ => new { queryName, fieldName });
        }

        private object AddFilter(JsonElement args)
        {
            var projectPath = GetString(args, "projectPath");
            var queryName = GetRequired(args, "queryName");
            var filter = GetRequired(args, "filter");
            // Only the change callback is given here, so this call uses a CommitMutation overload
            // without a result callback; the filter replaces any filter already on the query.
            return _authoringService.CommitMutation(
                "cc_add_query_filter",
                GetBool(args, "dryRun", defaultValue: true),
                GetBool(args, "confirmed", defaultValue: false),
                projectPath,
                module =>
                {
                    var query = ResolveQuery(module, queryName);
                    query.Filter = filter;
                    return;
                });
        }

        private object Validate(JsonElement args)
        {
            var module = _authoringService.GetModule(GetString(args, "projectPath"), out _);
            var query = ResolveQuery(module, GetRequired(args, "queryName"));
            // A path field counts as invalid when either its path or its resolved data object
            // property is null; expression fields are not examined.
            var issues = query.GetPathProperties()
                .Where(p => p.Path == null || p.DataObjectProperty == null)
                .Select(p => new
                {
                    queryName = query.Name,
                    fieldName = p.Name,
                    fieldPath = p.FullPath,
                    issue = "Path does not resolve to datatype."
                })
                .ToArray();

            // Any invalid field turns the whole call into an InvalidQueryPath error whose data
            // lists every bad field, not just the first.
            if (issues.Length > 0)
            {
                return McpResultFactory.Error("InvalidQueryPath", "Query contains invalid paths.", new { issues });
            }

            return McpResultFactory.Success("cc_validate_query_paths", false, data: new { queryName = query.Name, valid = true });
        }

        /// <summary>
        /// Returns the first query whose name matches ignoring case, so "orders" finds "Orders"; no
        /// match throws McpToolException with code QueryNotFound.
        /// </summary>
        private static DataQuery ResolveQuery(CodeCruiser.Data.Module module, string queryName)
        {
            return module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, queryName, StringComparison.OrdinalIgnoreCase))
                   ?? throw new McpToolException("QueryNotFound", $"Query '{queryName}' not found.");
        }

        /// <summary>
        /// Only a JSON string satisfies this; a number, boolean, null or absent property throws
        /// InvalidArguments naming the argument.
        /// </summary>
        private static string GetRequired(JsonElement args, string name) =>
            args.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
                ? value.GetString()!
                : throw new McpToolException("InvalidArguments", $"'{name}' is required.");

        /// <summary>
        /// Non-string values are treated the same as absent and give null instead of an error.
        /// </summary>
        private static string? GetString(JsonElement args, string name) =>
            args.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

        /// <summary>
        /// Only the JSON literals true and false are read; the string "true", a number or null
        /// yields defaultValue.
        /// </summary>
        private static bool GetBool(JsonElement args, string name, bool defaultValue) =>
            args.TryGetProperty(name, out var value) && (value.ValueKind == JsonValueKind.True || value.ValueKind == JsonValueKind.False)
                ? value.GetBoolean()
                : defaultValue;
    }
}
