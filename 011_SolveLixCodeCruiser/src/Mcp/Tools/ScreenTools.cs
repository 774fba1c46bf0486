/*
 * Exposes screen-authoring operations as MCP tools. GetDefinitions publishes each tool's name,
 * description and JSON input schema, and Invoke routes a tool name to a private handler. Read-only
 * handlers load a module through the authoring service and wrap the result in
 * McpResultFactory.Success. Mutating handlers first read every argument from the JSON, then give
 * CommitMutation two delegates: one that edits the module it receives and one that builds the
 * result object. Screens and regions are looked up case-insensitively through ResolveScreen and
 * ResolveBlockRegion, which throw McpToolException when there are no matches or several. The
 * static Get* helpers at the end read arguments; dryRun defaults to true and confirmed to false.
 */
using System.Globalization;
using System.Text.Json;
using SolveLix.CodeCruiser.Mcp.Authoring;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.Mcp.Tools;

/// <summary>
/// Implements IMcpToolGroup for screens. It keeps no state of its own besides the authoring
/// service, so every call loads or receives the module it works on.
/// </summary>
internal sealed class ScreenTools : IMcpToolGroup
{
    /// <summary>
    /// Shared collaborator for loading modules, committing mutations and the larger screen builders
    /// (CRUD, three-zone, layout description, repairs); the handlers below mostly translate JSON
    /// arguments into calls on it.
    /// </summary>
    private readonly CodeCruiserAuthoringService _authoringService;

    public ScreenTools(CodeCruiserAuthoringService authoringService)
    {
        this._authoringService = authoringService;
    }

    /// <summary>
    /// Each name returned here has a matching arm in Invoke's switch, so adding a tool needs an
    /// entry in both places. The alias cc_create_grid_details_screen declares an empty object
    /// schema, yet it is dispatched to CreateCrud, which still requires screenName, queryName,
    /// wizardName and screenGroup at run time.
    /// </summary>
    public IEnumerable<McpToolDefinition> GetDefinitions()
    {
        return new[]
        {
            new McpToolDefinition("cc_list_screens", "List screens.", """{ "type":"object", "properties": { "projectPath": {"type":"string"} } }"""),
            new McpToolDefinition("cc_describe_screen", "Describe a screen.", """{ "type":"object", "required":["screenName"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"} } }"""),
            new McpToolDefinition("cc_describe_screen_layout", "Describe full screen layout tree, block regions, fields and actions. Dashboard/chart regions include chartType, category (field, dateGrouping, title, labelFormat), series (field, aggregation, title), periodField, useSharedPeriod, showLegend, showTable. Split nodes include name, orientation and ratio.", """{ "type":"object", "required":["screenName"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"} } }"""),
            new McpToolDefinition("cc_create_grid_screen", "Create simple grid screen with all query fields in grid.", """{ "type":"object", "required":["screenName","queryName","screenGroup"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "queryName": {"type":"string"}, "screenGroup": {"type":"string"}, "wizardName": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_create_crud_screen", "Create standard CRUD screen (grid top + details tab).", """{ "type":"object", "required":["screenName","queryName","wizardName","screenGroup"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "queryName": {"type":"string"}, "wizardName": {"type":"string"}, "screenGroup": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_create_grid_details_screen", "Alias for CRUD screen.", """{ "type":"object" }"""),
            new McpToolDefinition("cc_create_custom_screen", "Declarative layout (splits/tabs/grid/details/chart/dashboard). Dashboard/chart nodes support title, fields (group first, measures after), series[{field,aggregation,title}], categoryField, dateGrouping, periodField, useSharedPeriod, chartType, showLegend and showTable. Dashboard nodes also create Period params and DashboardFilter. wizardName adds CRUD to every grid; per-grid: addCrudActions, unique name.", """{ "type":"object", "required":["screenName","screenGroup","layout"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "displayName": {"type":"string"}, "screenGroup": {"type":"string"}, "queryName": {"type":"string"}, "wizardName": {"type":"string"}, "layout": {"type":"object"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_create_dashboard_screen", "Create multi-widget Dashboard screen with Period/DateFrom/DateTo params and app-wide DashboardFilter context. Prefer widgets[] with per-widget queryName, title, chartType, categoryField, series[{field,aggregation,title}], periodField, useSharedPeriod, showLegend, showTable. Short path: queryName and/or queryNames (up to 6) with heuristic field binding; optional fields bind the first widget only.", ScreenTools.CreateDashboardSchema),
            new McpToolDefinition("cc_configure_dashboard_widget", "Update an existing dashboard widget or standalone chart block in place (does not rebuild layout). Pass regionName from cc_describe_screen_layout. All other properties optional: queryName, title, chartType (Bar|Line|Area|Pie|Doughnut), categoryField, dateGrouping, categoryTitle, labelFormat, series[{field,aggregation,title}], showLegend, showTable. periodField/useSharedPeriod apply only to dashboard widgets.", ScreenTools.ConfigureDashboardWidgetSchema),
            new McpToolDefinition("cc_add_dashboard_widget", "Add a dashboard widget without wiping the screen. Rebuilds the 1-6 widget split layout while preserving existing widgets. Requires queryName; optional title/chartType/category/series/period like cc_configure_dashboard_widget. Max 6 widgets.", ScreenTools.AddDashboardWidgetSchema),
            new McpToolDefinition("cc_remove_dashboard_widget", "Remove a dashboard widget by regionName and rebuild the remaining widgets. Does not recreate field bindings.", """{ "type":"object", "required":["screenName","regionName"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "regionName": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_set_split_ratio", "Set a named split container ratio (0-1, Panel1 share). Read split names from cc_describe_screen_layout (e.g. DashboardOuter, DashboardTop).", """{ "type":"object", "required":["screenName","splitName","ratio"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "splitName": {"type":"string"}, "ratio": {"type":"number"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_create_three_zone_screen", "3-zone screen; wizardName adds CRUD to top grid and tab grid (regions *TopGrid / *TabGrid).", """{ "type":"object", "required":["screenName","screenGroup","queryName","topGridFields","detailsFields","tabGridFields"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "displayName": {"type":"string"}, "screenGroup": {"type":"string"}, "queryName": {"type":"string"}, "wizardName": {"type":"string"}, "tabCaption": {"type":"string"}, "topRatio": {"type":"number"}, "bottomRatio": {"type":"number"}, "topGridFields": {"type":"array", "items": {"type":"string"}}, "detailsFields": {"type":"array", "items": {"type":"string"}}, "tabGridFields": {"type":"array", "items": {"type":"string"}}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_create_tabs_screen", "Create tabs screen shell.", """{ "type":"object", "required":["screenName","screenGroup"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "screenGroup": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_sync_screen_block_fields", "Bind explicit query fields to a named grid/details/chart/dashboard block region.", """{ "type":"object", "required":["screenName","regionName","fields"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "regionName": {"type":"string"}, "fields": {"type":"array", "items": {"type":"string"}}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_add_screen_action", "Add action to a screen block region (use screenGroup + unique regionName when duplicates exist). actionType: Refresh, DeleteEntity, WizardCreateNew, WizardEdit, ChangeStatus. For ChangeStatus pass statusField and statusEnum (closed lifecycle status: Enum + ChangeStatus Action + Wizard Status).", """{ "type":"object", "required":["screenName","actionType"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "screenGroup": {"type":"string"}, "actionType": {"type":"string"}, "wizardName": {"type":"string"}, "regionName": {"type":"string"}, "statusField": {"type":"string", "description":"Entity status field name for ChangeStatus"}, "statusEnum": {"type":"string", "description":"Enum type name for ChangeStatus"}, "actionName": {"type":"string"}, "statusValue": {"type":"string", "description":"Optional default enum member name"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_add_crud_to_grid_regions", "Add Create/Edit/Delete/Refresh to one or all grid regions (e.g. top grid and tab grid).", """{ "type":"object", "required":["screenName","wizardName"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "screenGroup": {"type":"string"}, "wizardName": {"type":"string"}, "regionNames": {"type":"array", "items": {"type":"string"}}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_repair_screen_grid_crud", "Remove duplicate CRUD on grids and apply one Create/Edit/Delete/Refresh set per grid (incl. tab). Requires rebuilt Desktop.", """{ "type":"object", "required":["screenName","wizardName"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "screenGroup": {"type":"string"}, "wizardName": {"type":"string"}, "removeDuplicateScreens": {"type":"boolean"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_add_child_grid_tab", "Add grid tab to an existing TabLayout (works inside split/three-zone screens). Requires tabs on screen — use cc_create_tabs_screen or cc_create_three_zone_screen first. After calling, verify with cc_describe_screen_layout. Region name is {queryName}Grid.", """{ "type":"object", "required":["screenName","tabName","queryName"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "tabName": {"type":"string"}, "queryName": {"type":"string"}, "fields": {"type":"array", "items": {"type":"string"}}, "ensureTabsLayout":{"type":"boolean"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_ensure_parent_child_tabs", "Add missing child-entity grid tabs to a parent Entity screen (e.g. Matter tabs for new SubEntities). Pass parentScreenName and optional childEntityNames.", """{ "type":"object", "required":["parentScreenName"], "properties": { "projectPath": {"type":"string"}, "parentScreenName": {"type":"string"}, "childEntityNames": {"type":"array", "items": {"type":"string"}}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_assign_screen_group", "Move screen to group.", """{ "type":"object", "required":["screenName","screenGroup"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "screenGroup": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_rebuild_crud_screen_from_query", "Rebuild standard CRUD screen layout from its query fields.", """{ "type":"object", "required":["screenName"], "properties": { "projectPath": {"type":"string"}, "screenName": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
            new McpToolDefinition("cc_repair_empty_screens", "Rebuild screens that have no grid/details blocks (matches ScreenName to *Query or entity query).", """{ "type":"object", "properties": { "projectPath": {"type":"string"}, "screenGroup": {"type":"string"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }"""),
        };
    }
    /// <summary>
    /// Schema for cc_create_dashboard_screen. It is a const declared after GetDefinitions, which C#
    /// allows. Only screenName and screenGroup are required at the top level; inside widgets[] each
    /// item requires queryName, which CreateDashboard also checks itself.
    /// </summary>
    private const string CreateDashboardSchema = """
{
  "type":"object",
  "required":["screenName","screenGroup"],
  "properties": {
    "projectPath": { "type":"string" },
    "screenName": { "type":"string" },
    "displayName": { "type":"string" },
    "screenGroup": { "type":"string" },
    "queryName": { "type":"string" },
    "queryNames": { "type":"array", "items": { "type":"string" } },
    "fields": { "type":"array", "items": { "type":"string" }, "description":"First widget only: category then measures. Prefer widgets[]." },
    "widgets": {
      "type":"array",
      "items": {
        "type":"object",
        "required":["queryName"],
        "properties": {
          "queryName": { "type":"string" },
          "title": { "type":"string" },
          "displayName": { "type":"string" },
          "chartType": { "type":"string", "description":"Bar, Line, Area, Pie, Doughnut" },
          "categoryField": { "type":"string" },
          "dateGrouping": { "type":"string", "description":"None, Hour, Day, Week, Month" },
          "categoryTitle": { "type":"string" },
          "labelFormat": { "type":"string" },
          "series": { "type":"array", "items": { "type":"object", "required":["field"], "properties": { "field": { "type":"string" }, "aggregation": { "type":"string" }, "title": { "type":"string" } } } },
          "periodField": { "type":"string" },
          "useSharedPeriod": { "type":"boolean" },
          "showLegend": { "type":"boolean" },
          "showTable": { "type":"boolean" }
        }
      }
    },
    "dryRun": { "type":"boolean" },
    "confirmed": { "type":"boolean" }
  }
}
""";

    /// <summary>
    /// Schema for cc_configure_dashboard_widget. Only screenName and regionName are required; every
    /// widget property is optional, so the parsed spec may carry only the properties the caller
    /// wants to change.
    /// </summary>
    private const string ConfigureDashboardWidgetSchema = """
{
  "type":"object",
  "required":["screenName","regionName"],
  "properties": {
    "projectPath": { "type":"string" },
    "screenName": { "type":"string" },
    "regionName": { "type":"string" },
    "queryName": { "type":"string" },
    "title": { "type":"string" },
    "displayName": { "type":"string" },
    "chartType": { "type":"string", "description":"Bar, Line, Area, Pie, Doughnut" },
    "categoryField": { "type":"string" },
    "dateGrouping": { "type":"string", "description":"None, Hour, Day, Week, Month" },
    "categoryTitle": { "type":"string" },
    "labelFormat": { "type":"string" },
    "series": { "type":"array", "items": { "type":"object", "required":["field"], "properties": { "field": { "type":"string" }, "aggregation": { "type":"string" }, "title": { "type":"string" } } } },
    "periodField": { "type":"string" },
    "useSharedPeriod": { "type":"boolean" },
    "showLegend": { "type":"boolean" },
    "showTable": { "type":"boolean" },
    "dryRun": { "type":"boolean" },
    "confirmed": { "type":"boolean" }
  }
}
""";

    /// <summary>
    /// Schema for cc_add_dashboard_widget. It has the same widget properties as the configure
    /// schema, but queryName replaces regionName as the required key because the widget does not
    /// exist yet.
    /// </summary>
    private const string AddDashboardWidgetSchema = """
{
  "type":"object",
  "required":["screenName","queryName"],
  "properties": {
    "projectPath": { "type":"string" },
    "screenName": { "type":"string" },
    "queryName": { "type":"string" },
    "title": { "type":"string" },
    "displayName": { "type":"string" },
    "chartType": { "type":"string", "description":"Bar, Line, Area, Pie, Doughnut" },
    "categoryField": { "type":"string" },
    "dateGrouping": { "type":"string", "description":"None, Hour, Day, Week, Month" },
    "categoryTitle": { "type":"string" },
    "labelFormat": { "type":"string" },
    "series": { "type":"array", "items": { "type":"object", "required":["field"], "properties": { "field": { "type":"string" }, "aggregation": { "type":"string" }, "title": { "type":"string" } } } },
    "periodField": { "type":"string" },
    "useSharedPeriod": { "type":"boolean" },
    "showLegend": { "type":"boolean" },
    "showTable": { "type":"boolean" },
    "dryRun": { "type":"boolean" },
    "confirmed": { "type":"boolean" }
  }
}
""";

    /// <summary>
    /// Routes one tool call to its handler by exact, case-sensitive name and returns whatever
    /// object that handler builds.
    /// </summary>
    public object Invoke(string toolName, JsonElement arguments)
    {
        // Both CRUD names share CreateCrud, which receives toolName so the reported operation
        // matches the name the caller used. An unknown name raises InvalidOperationException
        // rather than McpToolException.
        return toolName switch
        {
            "cc_list_screens" => this.List(arguments),
            "cc_describe_screen" => this.Describe(arguments),
            "cc_describe_screen_layout" => this.DescribeLayout(arguments),
            "cc_create_grid_screen" => this.CreateGrid(arguments),
            "cc_create_crud_screen" or "cc_create_grid_details_screen" => this.CreateCrud(arguments, toolName),
            "cc_create_custom_screen" => this.CreateCustom(arguments),
            "cc_create_dashboard_screen" => this.CreateDashboard(arguments),
            "cc_configure_dashboard_widget" => this.ConfigureDashboardWidget(arguments),
            "cc_add_dashboard_widget" => this.AddDashboardWidget(arguments),
            "cc_remove_dashboard_widget" => this.RemoveDashboardWidget(arguments),
            "cc_set_split_ratio" => this.SetSplitRatio(arguments),
            "cc_create_three_zone_screen" => this.CreateThreeZone(arguments),
            "cc_create_tabs_screen" => this.CreateTabs(arguments),
            "cc_sync_screen_block_fields" => this.SyncBlockFields(arguments),
            "cc_add_screen_action" => this.AddAction(arguments),
            "cc_add_crud_to_grid_regions" => this.AddCrudToGridRegions(arguments),
            "cc_repair_screen_grid_crud" => this.RepairScreenGridCrud(arguments),
            "cc_add_child_grid_tab" => this.AddChildTab(arguments),
            "cc_ensure_parent_child_tabs" => this.EnsureParentChildTabs(arguments),
            "cc_assign_screen_group" => this.AssignGroup(arguments),
            "cc_rebuild_crud_screen_from_query" => this.RebuildCrudScreen(arguments),
            "cc_repair_empty_screens" => this.RepairEmptyScreens(arguments),
            _ => throw new InvalidOperationException($"Unknown screen tool '{toolName}'."),
        };
    }

    /// <summary>
    /// Flattens every group's screens into name, display name and group entries. The group is found
    /// again for each screen with FirstOrDefault, so a screen object held by two groups reports
    /// only the first group that contains it.
    /// </summary>
    private object List(JsonElement args)
    {
        // An absent projectPath passes null through to GetModule; the second out value is
        // discarded.
        var module = this._authoringService.GetModule(GetString(args, "projectPath"), out _);
        return McpResultFactory.Success("cc_list_screens", false, null, null, null, null,
            module.ScreenGroups.SelectMany(g => g.Screens)
                .Select(s => new
                {
                    name = s.Name,
                    displayName = s.DisplayName,
                    group = module.ScreenGroups.FirstOrDefault(gr => gr.Screens.Contains(s))?.Name
                }).ToArray());
    }

    /// <summary>
    /// Reports a screen's own actions by name and runtime type name, plus one entry per block
    /// region. The null-conditional accesses let a region without a block or data source show nulls
    /// instead of failing.
    /// </summary>
    private object Describe(JsonElement args)
    {
        // ResolveScreen is called without a group here, so a screen name used in two groups throws
        // AmbiguousScreen.
        var screen = this.ResolveScreen(this._authoringService.GetModule(GetString(args, "projectPath"), out _), GetRequired(args, "screenName"));
        return McpResultFactory.Success("cc_describe_screen", false, null, null, null, null, new
        {
            name = screen.Name,
            displayName = screen.DisplayName,
            actions = screen.Actions.Select(a => new { name = a.Name, type = a.GetType().Name }).ToArray(),
            regions = screen.GetBlockRegions().Select(b => new { blockType = b.ScreenBlock?.GetType().Name, source = b.ScreenBlock?.DataSource?.Name }).ToArray()
        });
    }

    /// <summary>
    /// Pure pass-through: the layout tree text is built by DescribeScreenLayout, and this handler
    /// only wraps it in a success result.
    /// </summary>
    private object DescribeLayout(JsonElement args)
    {
        var module = this._authoringService.GetModule(GetString(args, "projectPath"), out _);
        var screenName = GetRequired(args, "screenName");
        return McpResultFactory.Success("cc_describe_screen_layout", false, null, null, null, null,
            this._authoringService.DescribeScreenLayout(module, screenName));
    }

    /// <summary>
    /// Creates a screen whose layout is one grid node bound to the query. With screenName "Orders"
    /// and queryName "OrdersQuery", the region is named "OrdersGrid". The display name passed on is
    /// the screen name itself.
    /// </summary>
    private object CreateGrid(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var queryName = GetRequired(args, "queryName");
        var group = GetRequired(args, "screenGroup");
        var wizardName = GetString(args, "wizardName");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation("cc_create_grid_screen", dryRun, confirmed, projectPath, module =>
        {
            // The query check comes first, so a missing query fails even when the screen already
            // exists.
            if (module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, queryName, StringComparison.OrdinalIgnoreCase)) == null)
            {
                throw new McpToolException("QueryNotFound", $"Query '{queryName}' not found.");
            }
            // EnsureScreenGroup runs before the duplicate check, so the group lookup happens even
            // when nothing is added.
            var g = this._authoringService.EnsureScreenGroup(module, group);
            // An existing screen with the same name in this group makes the call a no-op rather
            // than an error; the result still reports screenName. Same-named screens in other
            // groups are not checked here.
            if (g.Screens.Any(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }
            var layout = new ScreenLayoutNodeSpec
            {
                Kind = "grid",
                Name = $"{screenName}Grid",
                QueryName = queryName
            };
            // wizardName may be null; it is forwarded unchanged to CreateCustomScreen together
            // with the one-node layout.
            this._authoringService.CreateCustomScreen(module, screenName, group, screenName, layout, queryName, wizardName);
        }, _ => new { screenName });
    }

    /// <summary>
    /// Builds the standard grid-plus-details screen through CreateGridDetailsScreen. All four names
    /// are required, and operation carries the tool name used to call it.
    /// </summary>
    private object CreateCrud(JsonElement args, string operation)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var queryName = GetRequired(args, "queryName");
        var wizardName = GetRequired(args, "wizardName");
        var group = GetRequired(args, "screenGroup");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation(operation, dryRun, confirmed, projectPath,
            module => this._authoringService.CreateGridDetailsScreen(module, screenName, queryName, wizardName, group),
            _ => new { screenName });
    }

    /// <summary>
    /// Builds a screen from a caller-supplied layout tree. queryName and wizardName are optional
    /// defaults forwarded to CreateCustomScreen with the parsed tree.
    /// </summary>
    private object CreateCustom(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var screenGroup = GetRequired(args, "screenGroup");
        var displayName = GetString(args, "displayName");
        var queryName = GetString(args, "queryName");
        var wizardName = GetString(args, "wizardName");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        // Rejects a missing layout, and also a layout given as an array, string or null, before
        // any mutation starts.
        if (!args.TryGetProperty("layout", out var layoutElement) || layoutElement.ValueKind != JsonValueKind.Object)
        {
            throw new McpToolException("InvalidArguments", "'layout' object is required.");
        }

        // The layout is parsed outside the mutation delegate, so parse errors surface before
        // CommitMutation is called.
        var layout = ScreenLayoutAuthoring.ParseLayoutNode(layoutElement);
        return this._authoringService.CommitMutation("cc_create_custom_screen", dryRun, confirmed, projectPath,
            module => this._authoringService.CreateCustomScreen(module, screenName, screenGroup, displayName, layout, queryName, wizardName),
            _ => new { screenName });
    }

    /// <summary>
    /// Creates or reuses a dashboard screen. The list of query names comes either from widgets[]
    /// (one name per widget, in order) or, when no widgets are given, from queryNames plus
    /// queryName. Every name is then resolved to a DataQuery inside the mutation.
    /// </summary>
    private object CreateDashboard(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var screenGroup = GetRequired(args, "screenGroup");
        var displayName = GetString(args, "displayName");
        var queryName = GetString(args, "queryName");
        var queryNames = GetStringArrayOptional(args, "queryNames");
        var fields = GetStringArrayOptional(args, "fields");
        var widgetSpecs = ScreenLayoutAuthoring.ParseWidgetSpecs(args);
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        // Holds the ordered query names that become the dashboard's data sources; the result
        // object also reports it.
        var names = new List<string>();
        // A non-empty widgets[] wins: queryName and queryNames are then ignored entirely, and the
        // list order follows the widgets.
        if (widgetSpecs.Length > 0)
        {
            foreach (var spec in widgetSpecs)
            {
                // A widget with a missing or blank queryName stops the whole call; no partial list
                // is built.
                if (string.IsNullOrWhiteSpace(spec.QueryName))
                {
                    throw new McpToolException("QueryRequired", "Each widgets[] item requires queryName.");
                }
                names.Add(spec.QueryName!);
            }
        }
        else
        {
            // Short path. queryNames are taken in the given order; duplicates among them are kept
            // as given.
            if (queryNames is { Length: > 0 })
            {
                names.AddRange(queryNames);
            }

            // queryName is put first unless it already appears in queryNames, compared
            // case-insensitively. queryName "Sales" with queryNames ["Orders"] gives
            // ["Sales","Orders"]; with ["Orders","sales"] the list stays ["Orders","sales"]. When
            // neither is given, names stays empty and an empty source array reaches
            // ApplyDashboardShell.
            if (!string.IsNullOrWhiteSpace(queryName)
                && !names.Any(n => string.Equals(n, queryName, StringComparison.OrdinalIgnoreCase)))
            {
                names.Insert(0, queryName);
            }
        }

        return this._authoringService.CommitMutation("cc_create_dashboard_screen", dryRun, confirmed, projectPath,
            module =>
            {
                var g = this._authoringService.EnsureScreenGroup(module, screenGroup);
                // Reuses a same-named screen in the target group, so repeated calls rework one
                // screen instead of adding another. Otherwise a new Screen is created, which only
                // becomes part of the group at the Add further down.
                var screen = g.Screens.FirstOrDefault(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase))
                             ?? new Screen { Name = screenName };
                screen.Name = screenName;
                // The display name is normalized with screenName as the second argument, and is
                // reapplied even on a reused screen.
                screen.DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(displayName, screenName);
                // Names are resolved in list order, and the first unknown one throws
                // QueryNotFound, so the shell is never applied with a partial source list.
                var sources = names
                    .Select(n => module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, n, StringComparison.OrdinalIgnoreCase))
                                 ?? throw new McpToolException("QueryNotFound", $"Query '{n}' not found."))
                    .Cast<IDataSource>()
                    .ToArray();
                // The last argument is true only on the short path, when no widget specs were
                // given.
                DashboardScreenAuthoring.ApplyDashboardShell(module, screen, sources, widgetSpecs.Length == 0);
                if (widgetSpecs.Length > 0)
                {
                    // Collects the dashboard regions in GetBlockRegions order, so the specs can be
                    // matched to the regions the shell produced.
                    var dashboards = screen.GetBlockRegions()
                        .Where(region => region.ScreenBlock is DashboardScreenBlock)
                        .ToArray();
                    // Specs and regions are paired by position, up to the shorter of the two. With
                    // three specs and two dashboard regions, the third spec is never applied.
                    for (var i = 0; i < widgetSpecs.Length && i < dashboards.Length; i++)
                    {
                        // The cast is safe because the filter above kept only regions whose block
                        // is a DashboardScreenBlock.
                        var block = (DashboardScreenBlock)dashboards[i].ScreenBlock!;
                        ScreenLayoutAuthoring.ApplyDashboardWidgetSpec(module, block, widgetSpecs[i]);
                        ScreenLayoutAuthoring.ValidateDashboardWidget(module, block);
                    }
                }
                else if (fields is { Length: > 0 }
                         && screen.GetBlockRegions().FirstOrDefault()?.ScreenBlock is IChartLikeScreenBlock chartBlock
                         && chartBlock.DataSource is DataQuery dashQ)
                {
                    // The fields argument is used only on the short path, and only when the
                    // screen's first block region holds a chart-like block whose source is a
                    // DataQuery; in every other case fields is ignored without an error.
                    ScreenLayoutAuthoring.BindChartLikeFields(chartBlock, dashQ, fields);
                }

                // Same-named screens in other groups are removed, so afterwards the name refers
                // only to the screen in this group.
                ScreenLayoutAuthoring.RemoveSameNamedScreensFromOtherGroupsPublic(module, g, screenName);
                // Removing before adding keeps a reused screen from being listed twice and leaves
                // it last in the group. For a new screen the Remove simply finds nothing.
                g.Screens.Remove(screen);
                g.Screens.Add(screen);
            }, _ => new
            {
                screenName,
                queries = names.ToArray(),
                widgetCount = widgetSpecs.Length,
                filterParameter = "DashboardPeriodEnum",
                filterEntity = "DashboardFilter"
            });
    }

    /// <summary>
    /// Changes one existing widget or chart region in place. All the work is done by
    /// ScreenLayoutAuthoring.ConfigureDashboardWidget, which receives the resolved screen, the
    /// region name and the parsed spec.
    /// </summary>
    private object ConfigureDashboardWidget(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var regionName = GetRequired(args, "regionName");
        var spec = ScreenLayoutAuthoring.ParseWidgetSpec(args);
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        // Captured by both delegates: the mutation stores the helper's return value here, and the
        // result delegate returns it. If it is still null when the result is built, a small object
        // with screenName and regionName is returned instead.
        object? payload = null;
        return this._authoringService.CommitMutation("cc_configure_dashboard_widget", dryRun, confirmed, projectPath,
            module =>
            {
                var screen = this.ResolveScreen(module, screenName);
                payload = ScreenLayoutAuthoring.ConfigureDashboardWidget(module, screen, regionName, spec);
            }, _ => payload ?? new { screenName, regionName });
    }

    /// <summary>
    /// Adds one widget to an existing dashboard through ScreenLayoutAuthoring.AddDashboardWidget,
    /// returning that helper's payload when the mutation stored one.
    /// </summary>
    private object AddDashboardWidget(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var spec = ScreenLayoutAuthoring.ParseWidgetSpec(args);
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        // It uses the same captured-payload pattern as ConfigureDashboardWidget, falling back to
        // just screenName.
        object? payload = null;
        return this._authoringService.CommitMutation("cc_add_dashboard_widget", dryRun, confirmed, projectPath,
            module =>
            {
                var screen = this.ResolveScreen(module, screenName);
                payload = ScreenLayoutAuthoring.AddDashboardWidget(module, screen, spec);
            }, _ => payload ?? new { screenName });
    }

    /// <summary>
    /// Removes the named widget region through ScreenLayoutAuthoring.RemoveDashboardWidget. The
    /// fallback result echoes screenName and regionName.
    /// </summary>
    private object RemoveDashboardWidget(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var regionName = GetRequired(args, "regionName");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        object? payload = null;
        return this._authoringService.CommitMutation("cc_remove_dashboard_widget", dryRun, confirmed, projectPath,
            module =>
            {
                var screen = this.ResolveScreen(module, screenName);
                payload = ScreenLayoutAuthoring.RemoveDashboardWidget(module, screen, regionName);
            }, _ => payload ?? new { screenName, regionName });
    }

    /// <summary>
    /// Sets the ratio of one named split container. The ratio is only checked for presence here;
    /// any range check belongs to ScreenLayoutAuthoring.SetSplitRatio.
    /// </summary>
    private object SetSplitRatio(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var splitName = GetRequired(args, "splitName");
        // GetDouble accepts a JSON number or a numeric string in invariant culture, so 0.35 and
        // "0.35" both work, while "0,35" or true yield null and end up here as InvalidArguments.
        var ratio = GetDouble(args, "ratio") ?? throw new McpToolException("InvalidArguments", "'ratio' is required.");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        object? payload = null;
        return this._authoringService.CommitMutation("cc_set_split_ratio", dryRun, confirmed, projectPath,
            module =>
            {
                var screen = this.ResolveScreen(module, screenName);
                payload = ScreenLayoutAuthoring.SetSplitRatio(screen, splitName, ratio);
            }, _ => payload ?? new { screenName, splitName, ratio });
    }

    /// <summary>
    /// Collects every three-zone argument into one ThreeZoneScreenRequest before the mutation, so
    /// argument errors are thrown before CommitMutation runs.
    /// </summary>
    private object CreateThreeZone(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        // GetStringArray throws for a missing or empty array, so all three field lists must each
        // hold at least one string. The two ratios stay null when they are absent or unparseable.
        var request = new ThreeZoneScreenRequest
        {
            ScreenName = GetRequired(args, "screenName"),
            DisplayName = GetString(args, "displayName"),
            ScreenGroup = GetRequired(args, "screenGroup"),
            QueryName = GetRequired(args, "queryName"),
            WizardName = GetString(args, "wizardName"),
            TabCaption = GetString(args, "tabCaption"),
            TopRatio = GetDouble(args, "topRatio"),
            BottomRatio = GetDouble(args, "bottomRatio"),
            TopGridFields = GetStringArray(args, "topGridFields"),
            DetailsFields = GetStringArray(args, "detailsFields"),
            TabGridFields = GetStringArray(args, "tabGridFields")
        };
        // The result always reports zones = 3 and does not read the created screen.
        return this._authoringService.CommitMutation("cc_create_three_zone_screen", dryRun, confirmed, projectPath,
            module => this._authoringService.CreateThreeZoneScreen(module, request),
            _ => new { screenName = request.ScreenName, zones = 3 });
    }

    /// <summary>
    /// Creates a screen whose content is a single empty TabLayout, for tabs to be added later
    /// through cc_add_child_grid_tab. No result delegate is passed.
    /// </summary>
    private object CreateTabs(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var group = GetRequired(args, "screenGroup");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation("cc_create_tabs_screen", dryRun, confirmed, projectPath,
            module =>
            {
                var g = this._authoringService.EnsureScreenGroup(module, group);
                // As in CreateGrid, an existing same-named screen in the group turns the call into
                // a no-op.
                if (g.Screens.Any(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase)))
                {
                    return;
                }

                var screen = new Screen
                {
                    Name = screenName,
                    DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(null, screenName)
                };
                // This TabLayout gets no Name, unlike the one ResolveTabLayout creates with
                // ensureTabsLayout, which is named "Tabs".
                screen.Content.Children.Add(new TabLayout());
                g.Screens.Add(screen);
            }, null);
    }

    /// <summary>
    /// Binds an explicit field list to one region through SyncScreenBlockFields, which returns how
    /// many fields it bound.
    /// </summary>
    private object SyncBlockFields(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var regionName = GetRequired(args, "regionName");
        // An empty or missing fields array throws InvalidArguments before the mutation.
        var fields = GetStringArray(args, "fields");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation("cc_sync_screen_block_fields", dryRun, confirmed, projectPath,
            module =>
            {
                var bound = this._authoringService.SyncScreenBlockFields(module, screenName, regionName, fields);
                // Zero bound fields, for example when none of the names exist on the block's
                // query, is reported as the NoFieldsBound error rather than as a success.
                if (bound == 0)
                {
                    throw new McpToolException("NoFieldsBound", "No fields were bound to the screen block.");
                }
            }, _ => new { screenName, regionName, fields = fields.Length });
    }

    /// <summary>
    /// Repairs the grid CRUD actions on one screen. Optionally it first drops same-named screens
    /// from other groups, then normalizes each grid region's existing actions, then adds the CRUD
    /// set for wizardName.
    /// </summary>
    private object RepairScreenGridCrud(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var screenGroup = GetString(args, "screenGroup");
        var wizardName = GetRequired(args, "wizardName");
        // Unlike most boolean flags here, removeDuplicateScreens defaults to true, so duplicates
        // in other groups are removed unless the caller sends false.
        var removeDuplicates = GetBool(args, "removeDuplicateScreens", true);
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation(
            "cc_repair_screen_grid_crud",
            dryRun,
            confirmed,
            projectPath,
            module =>
            {
                var screen = this.ResolveScreen(module, screenName, screenGroup);
                if (removeDuplicates)
                {
                    // ResolveScreen has already found the screen, in this group when one is given,
                    // so First cannot fail here.
                    var group = module.ScreenGroups.First(g => string.IsNullOrWhiteSpace(screenGroup)
                        ? g.Screens.Contains(screen)
                        : string.Equals(g.Name, screenGroup, StringComparison.OrdinalIgnoreCase));
                    // The group found above is the one that keeps the screen; same-named screens
                    // in all other groups are the ones removed.
                    ScreenLayoutAuthoring.RemoveSameNamedScreensFromOtherGroupsPublic(module, group, screenName);
                }

                // Normalization runs on each grid region before AddCrudActionsToGridRegions, so
                // the add step starts from the normalized action lists.
                foreach (var region in screen.GetBlockRegions().Where(r => r.ScreenBlock is GridScreenBlock))
                {
                    ScreenLayoutAuthoring.NormalizeStandardCrudActions(region);
                }

                ScreenLayoutAuthoring.AddCrudActionsToGridRegions(module, screen, wizardName);
            },
            module =>
            {
                // The result delegate resolves the screen again from the module it is given and
                // lists each grid region's action names, so the output shows the actions present
                // when the result is built.
                var screen = this.ResolveScreen(module, screenName, screenGroup);
                return new
                {
                    screenName,
                    screenGroup,
                    regions = screen.GetBlockRegions()
                        .Where(r => r.ScreenBlock is GridScreenBlock)
                        .Select(r => new
                        {
                            name = r.Name,
                            actions = r.Actions.Select(a => a.Name).ToArray()
                        })
                        .ToArray()
                };
            });
    }

    /// <summary>
    /// Adds the CRUD action set for wizardName to chosen grid regions through
    /// AddCrudActionsToGridRegions.
    /// </summary>
    private object AddCrudToGridRegions(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var screenGroup = GetString(args, "screenGroup");
        var wizardName = GetRequired(args, "wizardName");
        // An absent or empty regionNames array becomes null in the call, and the result then
        // reports "all" instead of a list.
        var regionNames = GetStringArrayOptional(args, "regionNames");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation(
            "cc_add_crud_to_grid_regions",
            dryRun,
            confirmed,
            projectPath,
            module =>
            {
                var screen = this.ResolveScreen(module, screenName, screenGroup);
                ScreenLayoutAuthoring.AddCrudActionsToGridRegions(
                    module,
                    screen,
                    wizardName,
                    regionNames.Length > 0 ? regionNames : null);
            },
            _ => new
            {
                screenName,
                wizardName,
                regionNames = regionNames.Length > 0 ? (object)regionNames : "all"
            });
    }

    /// <summary>
    /// Adds or replaces one action on a block region. Refresh, DeleteEntity and the two wizard
    /// actions are upserted by fixed names; ChangeStatus (or its alias Status) is handed to
    /// StatusActionAuthoring. The region is normalized before the change and repaired afterwards.
    /// </summary>
    private object AddAction(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var screenGroup = GetString(args, "screenGroup");
        var actionType = GetRequired(args, "actionType");
        var wizardName = GetString(args, "wizardName");
        var regionName = GetString(args, "regionName");
        var statusField = GetString(args, "statusField");
        // The enum name may be sent as statusEnum or as enumName; GetString takes the names in the
        // order given.
        var statusEnumName = GetString(args, "statusEnum", "enumName");
        var actionName = GetString(args, "actionName");
        var statusValue = GetString(args, "statusValue");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation("cc_add_screen_action", dryRun, confirmed, projectPath, module =>
        {
            var screen = this.ResolveScreen(module, screenName, screenGroup);
            BlockRegion? region;
            // Without regionName the first grid region is used. A screen with no grid regions
            // fails here even for actions that would not need one.
            if (string.IsNullOrWhiteSpace(regionName))
            {
                region = screen.GetBlockRegions().FirstOrDefault(r => r.ScreenBlock is GridScreenBlock)
                         ?? throw new McpToolException("GridRegionNotFound", "Screen has no grid regions. Pass regionName.");
            }
            else
            {
                // With regionName, the region name must match exactly one block region on the
                // screen, ignoring case.
                region = this.ResolveBlockRegion(screen, regionName);
            }

            // Existing standard CRUD actions are normalized before the new one is upserted.
            if (region is not null)
            {
                ScreenLayoutAuthoring.NormalizeStandardCrudActions(region);
            }
            // actionType is compared case-sensitively, so "refresh" falls through to
            // UnsupportedActionType.
            switch (actionType)
            {
                case "Refresh":
                    // Upserting under the fixed name "Refresh" replaces any existing Refresh
                    // action instead of adding a second one.
                    UpsertStandardAction(region!, new RefreshAction { Name = "Refresh" });
                    break;
                case "DeleteEntity":
                    // The entity to delete comes from the chosen region's data source. Failing
                    // that, it comes from the first block region of the screen; with neither,
                    // ScreenSourceMissing is thrown.
                    var deleteEntity = region?.ScreenBlock?.DataSource?.PrimaryEntity
                                       ?? screen.GetBlockRegions().FirstOrDefault()?.ScreenBlock?.DataSource?.PrimaryEntity
                                       ?? throw new McpToolException("ScreenSourceMissing", "Screen source query is not configured.");
                    UpsertStandardAction(region!, new DeleteEntityAction { Name = "Delete", Entity = deleteEntity });
                    break;
                case "WizardCreateNew":
                case "WizardEdit":
                    // wizardName is optional in the schema but needed here. A null or unknown name
                    // matches no wizard and throws WizardNotFound.
                    var wiz = module.Wizards.FirstOrDefault(w => string.Equals(w.Name, wizardName, StringComparison.OrdinalIgnoreCase))
                              ?? throw new McpToolException("WizardNotFound", "Wizard name is required for wizard action.");
                    // The two wizard action types differ only in ActionType and in the fixed names
                    // "Create" and "Edit", so a second call for the same type replaces the first.
                    UpsertStandardAction(region!, new WizardAction(actionType == "WizardCreateNew" ? ActionType.WizardCreateNew : ActionType.WizardEdit)
                    {
                        Name = actionType == "WizardCreateNew" ? "Create" : "Edit",
                        Wizard = wiz
                    });
                    break;
                case "ChangeStatus":
                case "Status":
                    // Status actions need the primary entity as a DataObject. A primary entity of
                    // any other type is treated as missing and falls back to the first region's
                    // source in the same way.
                    var source = region?.ScreenBlock?.DataSource?.PrimaryEntity as DataObject
                                 ?? screen.GetBlockRegions().FirstOrDefault()?.ScreenBlock?.DataSource?.PrimaryEntity as DataObject
                                 ?? throw new McpToolException("ScreenSourceMissing", "Screen source query is not configured for ChangeStatus.");
                    // Validation order is source entity, then statusField, then the enum name,
                    // then the enum lookup; the first missing item decides which error code is
                    // returned.
                    if (string.IsNullOrWhiteSpace(statusField))
                    {
                        throw new McpToolException("StatusFieldRequired", "ChangeStatus requires statusField.");
                    }

                    if (string.IsNullOrWhiteSpace(statusEnumName))
                    {
                        throw new McpToolException("StatusEnumRequired", "ChangeStatus requires statusEnum.");
                    }

                    var enumType = module.Enums.FirstOrDefault(e =>
                        string.Equals(e.Name, statusEnumName, StringComparison.OrdinalIgnoreCase))
                        ?? throw new McpToolException("EnumNotFound", $"Enum '{statusEnumName}' not found.");
                    // actionName and statusValue may be null and are passed on unchanged. In this
                    // case, unlike the other action types, the region itself is passed to the
                    // helper instead of using UpsertStandardAction.
                    StatusActionAuthoring.EnsureChangeStatusAction(
                        module,
                        region,
                        source,
                        statusField,
                        enumType,
                        actionName,
                        statusValue);
                    break;
                default:
                    throw new McpToolException("UnsupportedActionType", $"Action '{actionType}' is not supported by this tool.");
            }

            if (region is not null)
            {
                // After any successful action type, the region is repaired once more.
                ScreenCrudActionAuthoring.RepairBlockRegion(module, region);
            }
        }, null);
    }

    /// <summary>
    /// Adds a grid tab for a query to the screen's first TabLayout. With explicit fields the tab,
    /// region and CRUD actions are built here; without fields
    /// ScreenLayoutAuthoring.TryAddChildGridTab builds it.
    /// </summary>
    private object AddChildTab(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        // The tab name may arrive as tabName, tab, name or caption.
        var tabName = GetRequired(args, "tabName", "tab", "name", "caption");
        var queryName = GetRequired(args, "queryName");
        var fields = GetStringArrayOptional(args, "fields");
        var ensureTabsLayout = GetBool(args, "ensureTabsLayout", false);
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation("cc_add_child_grid_tab", dryRun, confirmed, projectPath, module =>
        {
            var screen = this.ResolveScreen(module, screenName);
            var query = module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, queryName, StringComparison.OrdinalIgnoreCase))
                        ?? throw new McpToolException("QueryNotFound", $"Query '{queryName}' not found.");
            // Without ensureTabsLayout, a screen with no TabLayout fails with TabsLayoutNotFound
            // before the tab name is checked.
            var tabs = ResolveTabLayout(screen, ensureTabsLayout);
            // Only direct Tab children of that layout are compared, ignoring case, and a duplicate
            // name is an error rather than a no-op.
            if (tabs.Children.OfType<Tab>().Any(tab => string.Equals(tab.Name, tabName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new McpToolException(
                    "TabAlreadyExists",
                    $"Tab '{tabName}' already exists on screen '{screenName}'.",
                    new { screenName, tabName });
            }

            if (fields.Length > 0)
            {
                // The region is named from the query. With queryName "InvoicesQuery" it is
                // "InvoicesQueryGrid", the same name the result reports.
                var tabRegionName = $"{queryName}Grid";
                var tab = new Tab
                {
                    Name = tabName,
                    Caption = query.PrimaryEntity?.DisplayName ?? tabName
                };
                var region = new BlockRegion
                {
                    Name = tabRegionName,
                    ScreenBlock = GridScreenBlock.CreateDefaultConfiguration()
                };
                // The cast matches the block created just above.
                var grid = (GridScreenBlock)region.ScreenBlock!;
                grid.DataSource = query;
                grid.HasQuickFilter = true;
                grid.HasInlineEdit = true;
                ScreenLayoutAuthoring.BindGridFields(grid, query, fields);
                tab.Content.Children.Add(region);
                tabs.Children.Add(tab);
                // The wizard name is derived, not passed in: an entity named "Invoice" gives
                // "InvoiceWizard", and a query without a primary entity gives just "Wizard". Only
                // the new region receives the CRUD actions.
                var crudPrefix = query.PrimaryEntity?.Name ?? string.Empty;
                ScreenLayoutAuthoring.AddCrudActionsToGridRegions(
                    module,
                    screen,
                    $"{crudPrefix}Wizard",
                    new[] { tabRegionName });
            }
            else if (!ScreenLayoutAuthoring.TryAddChildGridTab(module, tabs, query, this._authoringService.DomainGenerationService, tabName))
            {
                // TryAddChildGridTab returning false is reported as a query without fields.
                throw new McpToolException("QueryHasNoFields", $"Query '{queryName}' has no fields. Run cc_sync_query_fields_from_entity first.");
            }

            // The whole screen is repaired after either branch, not only the new tab.
            ScreenCrudActionAuthoring.RepairScreen(module, screen);
        }, _ => new { screenName, addedTab = tabName, region = $"{queryName}Grid" });
    }

    /// <summary>
    /// Adds grid tabs for child entities that are missing from a parent screen. An empty or absent
    /// childEntityNames becomes null in the call to EnsureMissingChildTabsOnParentScreen.
    /// </summary>
    private object EnsureParentChildTabs(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var parentScreenName = GetRequired(args, "parentScreenName");
        var childEntityNames = GetStringArrayOptional(args, "childEntityNames");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation("cc_ensure_parent_child_tabs", dryRun, confirmed, projectPath, module =>
        {
            var screen = this.ResolveScreen(module, parentScreenName);
            var added = this._authoringService.EnsureMissingChildTabsOnParentScreen(
                module,
                screen,
                childEntityNames.Length > 0 ? childEntityNames : null);
            // Adding nothing is treated as an error, so a repeated call on a complete screen
            // returns NoChildTabsAdded rather than success.
            if (added == 0)
            {
                throw new McpToolException(
                    "NoChildTabsAdded",
                    $"No missing child tabs were added to screen '{parentScreenName}'. Run cc_describe_screen_layout to inspect existing tabs.",
                    new { parentScreenName, childEntityNames });
            }
        }, _ => new { parentScreenName, childEntityNames });
    }

    /// <summary>
    /// Thin wrapper: it looks up nothing itself and passes only the screen name to
    /// RebuildCrudScreenFromQuery.
    /// </summary>
    private object RebuildCrudScreen(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation("cc_rebuild_crud_screen_from_query", dryRun, confirmed, projectPath,
            module => this._authoringService.RebuildCrudScreenFromQuery(module, screenName),
            _ => new { screenName });
    }

    /// <summary>
    /// Moves a screen into a group, creating the group if needed through EnsureScreenGroup. The
    /// screen is removed from every group first, including the target, so it ends up in the target
    /// group once and last.
    /// </summary>
    private object AssignGroup(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenName = GetRequired(args, "screenName");
        var screenGroupName = GetRequired(args, "screenGroup");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        return this._authoringService.CommitMutation("cc_assign_screen_group", dryRun, confirmed, projectPath, module =>
        {
            // No group can be passed, so a name shared by screens in two groups throws
            // AmbiguousScreen here.
            var screen = this.ResolveScreen(module, screenName);
            foreach (var group in module.ScreenGroups)
            {
                group.Screens.Remove(screen);
            }

            var target = this._authoringService.EnsureScreenGroup(module, screenGroupName);
            target.Screens.Add(screen);
        }, null);
    }

    /// <summary>
    /// Finds exactly one screen by name, ignoring case, across all groups, optionally narrowed to
    /// one group. Every caller relies on it to throw instead of returning null.
    /// </summary>
    private Screen ResolveScreen(Module module, string screenName, string? screenGroup = null)
    {
        // Each match keeps its group name alongside it, so the group filter and the ambiguity
        // error can both report groups.
        var matches = module.ScreenGroups
            .SelectMany(g => g.Screens.Select(s => (Group: g.Name, Screen: s)))
            .Where(x => string.Equals(x.Screen.Name, screenName, StringComparison.OrdinalIgnoreCase))
            .ToArray();
        if (!string.IsNullOrWhiteSpace(screenGroup))
        {
            matches = matches.Where(x => string.Equals(x.Group, screenGroup, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        // With no group given, "Orders" in both "Sales" and "MCP Test" throws AmbiguousScreen
        // listing both groups. With screenGroup "Sales" the same call returns the Sales screen.
        // Two same-named screens in one group are still ambiguous, and Distinct lists that group
        // once.
        return matches.Length switch
        {
            0 => throw new McpToolException(
                "ScreenNotFound",
                string.IsNullOrWhiteSpace(screenGroup)
                    ? $"Screen '{screenName}' was not found."
                    : $"Screen '{screenName}' was not found in group '{screenGroup}'.",
                new { screen = screenName, screenGroup }),
            1 => matches[0].Screen,
            _ => throw new McpToolException(
                "AmbiguousScreen",
                $"Multiple screens named '{screenName}'. Pass screenGroup (e.g. 'MCP Test').",
                new { screen = screenName, groups = matches.Select(m => m.Group).Distinct().ToArray() })
        };
    }

    /// <summary>
    /// Replaces an action by name: the first existing action with the same name, ignoring case, is
    /// removed, then the new one is added at the end. An action with a blank name is always
    /// appended, with nothing removed.
    /// </summary>
    private static void UpsertStandardAction(IScreenItem target, IAction action)
    {
        if (!string.IsNullOrWhiteSpace(action.Name))
        {
            var existing = target.Actions.FirstOrDefault(a => string.Equals(a.Name, action.Name, StringComparison.OrdinalIgnoreCase));
            if (existing is not null)
            {
                target.Actions.Remove(existing);
            }
        }

        target.Actions.Add(action);
    }

    /// <summary>
    /// Finds exactly one block region on the screen by name, ignoring case. Zero matches throw
    /// ScreenRegionNotFound; two or more throw AmbiguousScreenRegion with the count.
    /// </summary>
    private BlockRegion ResolveBlockRegion(Screen screen, string regionName)
    {
        var matches = screen.GetBlockRegions()
            .Where(r => string.Equals(r.Name, regionName, StringComparison.OrdinalIgnoreCase))
            .ToArray();
        return matches.Length switch
        {
            0 => throw new McpToolException("ScreenRegionNotFound", $"Region '{regionName}' was not found on screen '{screen.Name}'."),
            1 => matches[0],
            _ => throw new McpToolException(
                "AmbiguousScreenRegion",
                $"Region name '{regionName}' matches {matches.Length} blocks. Use unique region names in layout (e.g. TopGrid vs TabGrid).",
                new { screen = screen.Name, regionName, count = matches.Length })
        };
    }

    /// <summary>
    /// Returns the first TabLayout found when walking screen.Children through Recursive(), so tabs
    /// nested inside splits are found. Only when none exists and ensureTabsLayout is set is a new
    /// layout named "Tabs" added to the screen's top-level content.
    /// </summary>
    private static TabLayout ResolveTabLayout(Screen screen, bool ensureTabsLayout)
    {
        var tabs = screen.Children.Recursive().OfType<TabLayout>().FirstOrDefault();
        if (tabs is not null)
        {
            return tabs;
        }

        if (ensureTabsLayout)
        {
            tabs = new TabLayout { Name = "Tabs" };
            screen.Content.Children.Add(tabs);
            return tabs;
        }

        throw new McpToolException(
            "TabsLayoutNotFound",
            "Screen does not contain a tabs layout (including inside split containers). Create tabs first: cc_create_tabs_screen, cc_create_three_zone_screen, cc_create_crud_screen, or cc_create_custom_screen with layout kind \"tabs\". Run cc_describe_screen_layout to inspect the screen tree.",
            new { screen = screen.Name });
    }

    /// <summary>
    /// Asks the authoring service to rebuild screens without grid or details blocks, optionally
    /// limited to one group. The count is captured for the result.
    /// </summary>
    private object RepairEmptyScreens(JsonElement args)
    {
        var projectPath = GetString(args, "projectPath");
        var screenGroup = GetString(args, "screenGroup");
        var dryRun = GetBool(args, "dryRun", true);
        var confirmed = GetBool(args, "confirmed", false);
        var repaired = 0;
        return this._authoringService.CommitMutation(
            "cc_repair_empty_screens",
            dryRun,
            confirmed,
            projectPath,
            module =>
            {
                repaired = this._authoringService.RepairEmptyScreenLayoutsFromQueries(module, screenGroup);
                // Finding nothing to repair raises NoEmptyScreens instead of returning repaired =
                // 0.
                if (repaired == 0)
                {
                    throw new McpToolException(
                        "NoEmptyScreens",
                        "No empty screens found to repair. Use cc_describe_screen_layout to inspect layout.");
                }
            },
            _ => new { repaired });
    }

    /// <summary>
    /// Passes the accepted names, first name first, to McpJsonToolArguments.GetRequired.
    /// </summary>
    private static string GetRequired(JsonElement args, params string[] names)
    {
        return McpJsonToolArguments.GetRequired(args, names);
    }

    /// <summary>
    /// Optional counterpart of GetRequired, using the same list of name aliases.
    /// </summary>
    private static string? GetString(JsonElement args, params string[] names)
    {
        return McpJsonToolArguments.GetString(args, names);
    }

    /// <summary>
    /// Only real JSON true or false is read. A missing key, the string "true", a number or null all
    /// yield the default, which is why dryRun defaults to true unless the caller sends a JSON
    /// false.
    /// </summary>
    private static bool GetBool(JsonElement args, string name, bool defaultValue)
    {
        return args.TryGetProperty(name, out var value)
            && value.ValueKind is JsonValueKind.True or JsonValueKind.False
            ? value.GetBoolean()
            : defaultValue;
    }

    /// <summary>
    /// Returns null for a missing key or any value that is neither a number nor a parseable numeric
    /// string.
    /// </summary>
    private static double? GetDouble(JsonElement args, string name)
    {
        if (!args.TryGetProperty(name, out var value))
        {
            return null;
        }

        // Strings are parsed with NumberStyles.Float in invariant culture, so "1e-1" gives 0.1,
        // while "0,5" and "" give null.
        return value.ValueKind switch
        {
            JsonValueKind.Number => value.GetDouble(),
            JsonValueKind.String when double.TryParse(value.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed) => parsed,
            _ => null
        };
    }

    /// <summary>
    /// Same reading as GetStringArrayOptional, but an empty result counts as missing and throws
    /// InvalidArguments naming the argument.
    /// </summary>
    private static string[] GetStringArray(JsonElement args, string name)
    {
        var result = GetStringArrayOptional(args, name);
        if (result.Length == 0)
        {
            throw new McpToolException("InvalidArguments", $"'{name}' must be a non-empty string array.");
        }
        return result;
    }

    /// <summary>
    /// A missing key or a non-array value gives an empty array. Non-string items are dropped
    /// without error, so ["A", 1, null, "B"] reads as ["A","B"].
    /// </summary>
    private static string[] GetStringArrayOptional(JsonElement args, string name)
    {
        if (!args.TryGetProperty(name, out var value) || value.ValueKind != JsonValueKind.Array)
        {
            return Array.Empty<string>();
        }

        return value.EnumerateArray().Where(v => v.ValueKind == JsonValueKind.String).Select(v => v.GetString()!).ToArray();
    }
}
