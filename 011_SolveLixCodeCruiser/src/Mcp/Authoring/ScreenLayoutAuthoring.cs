/*
 * Builds screen layouts in a module from tool arguments and edits them afterwards. To create a
 * screen, the query is looked up first and the screen is then added to its group. Grid or details
 * regions are built next: the generation service fills each block and KeepFields trims it, and
 * ScreenCrudActionAuthoring.RepairScreen runs last. The dashboard half parses JSON widget
 * arguments into DashboardWidgetSpec, applies them to chart-like blocks and then validates them.
 * Lookups of queries, fields, regions and splits match names case-insensitively and throw
 * McpToolException with a code when nothing matches, while every change is made in place on the
 * passed module and screen.
 */
using System.Text.Json;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Mcp.Tools;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// One node of a custom screen layout: a "grid" or "details" block over a query.
/// </summary>
internal sealed class ScreenLayoutNodeSpec
{
    /// <summary>
    /// Only "details", in any case, picks a details block; null or any other value gives a grid.
    /// </summary>
    public string? Kind { get; set; }

    /// <summary>
    /// Replaces the generated region name when set.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// When null, the caller's default query name is used instead.
    /// </summary>
    public string? QueryName { get; set; }
}

/// <summary>
/// A screen of three zones: a grid on top, the details of its row below, and a tab with a grid.
/// </summary>
internal sealed class ThreeZoneScreenRequest
{
    public string ScreenName { get; set; } = string.Empty;

    public string? DisplayName { get; set; }

    public string ScreenGroup { get; set; } = string.Empty;

    public string QueryName { get; set; } = string.Empty;

    public string? WizardName { get; set; }

    public string? TabCaption { get; set; }

    /// <summary>
    /// Becomes the outer split's PanelsRatio, or 0.5 when null; BottomRatio does the same for the
    /// inner split.
    /// </summary>
    public double? TopRatio { get; set; }

    public double? BottomRatio { get; set; }

    /// <summary>
    /// An empty array keeps every field the generation service puts in the block.
    /// </summary>
    public string[] TopGridFields { get; set; } = [];

    public string[] DetailsFields { get; set; } = [];

    public string[] TabGridFields { get; set; } = [];
}

/// <summary>
/// One chart widget as the dashboard tools take it; what is left out stays as it is.
/// </summary>
internal sealed class DashboardWidgetSpec
{
    public string? QueryName { get; set; }

    public string? Title { get; set; }

    public string? ChartType { get; set; }

    public string? CategoryField { get; set; }

    public string? DateGrouping { get; set; }

    public string? CategoryTitle { get; set; }

    /// <summary>
    /// A null aggregation becomes Sum when applied; the list replaces the block's series only when
    /// it is non-empty.
    /// </summary>
    public List<(string Field, string? Aggregation, string? Title)> Series { get; } = new();

    public string? PeriodField { get; set; }

    /// <summary>
    /// Null leaves the dashboard's current value in place, as with ShowLegend and ShowTable.
    /// </summary>
    public bool? UseSharedPeriod { get; set; }

    public bool? ShowLegend { get; set; }

    public bool? ShowTable { get; set; }
}

/// <summary>
/// Builds screens from explicit layouts and keeps their blocks in line with a field list.
/// </summary>
internal static class ScreenLayoutAuthoring
{
    public static Screen CreateCustomScreen(
        Module module,
        ScreenGroup group,
        string screenName,
        string? displayName,
        ScreenLayoutNodeSpec layout,
        string? defaultQueryName,
        string? wizardName,
        IDomainGenerationService generation)
    {
        // The query is resolved before the screen is added, so an unknown name throws
        // QueryNotFound and leaves the group unchanged.
        var query = FindQuery(module, layout.QueryName ?? defaultQueryName);
        // Throws for an invalid name or for a name already in the group, compared
        // case-insensitively.
        var screen = AddScreen(group, screenName, displayName);
        // An empty field list keeps all generated fields.
        var region = CreateRegion(module, query, string.Equals(layout.Kind, "details", StringComparison.OrdinalIgnoreCase), [], generation);
        region.Name = layout.Name ?? region.Name;
        screen.Content.Children.Add(region);
        // Runs only once the region sits in the screen's content, so the repair sees the finished
        // tree.
        ScreenCrudActionAuthoring.RepairScreen(module, screen);
        return screen;
    }

    public static Screen CreateThreeZoneScreen(Module module, ScreenGroup group, ThreeZoneScreenRequest request, IDomainGenerationService generation)
    {
        var query = FindQuery(module, request.QueryName);
        var screen = AddScreen(group, request.ScreenName, request.DisplayName);

        // The layout is built inside out: the tab grid first, then the bottom split with details
        // in Panel1 and the tabs in Panel2, then the root split with the top grid in Panel1 and
        // the bottom split in Panel2.
        var tab = new Tab { Name = query.Name + "Tab", Caption = request.TabCaption ?? query.DisplayName };
        tab.Content.Children.Add(CreateRegion(module, query, false, request.TabGridFields, generation));
        var tabs = new TabLayout();
        tabs.Children.Add(tab);

        var bottom = new SplitContainer { Orientation = SplitContainerOrientation.Horizontal, PanelsRatio = request.BottomRatio ?? 0.5 };
        bottom.Panel1.Content.Children.Add(CreateRegion(module, query, true, request.DetailsFields, generation));
        bottom.Panel2.Content.Children.Add(tabs);

        var root = new SplitContainer { Orientation = SplitContainerOrientation.Horizontal, PanelsRatio = request.TopRatio ?? 0.5 };
        root.Panel1.Content.Children.Add(CreateRegion(module, query, false, request.TopGridFields, generation));
        root.Panel2.Content.Children.Add(bottom);
        screen.Content.Children.Add(root);
        ScreenCrudActionAuthoring.RepairScreen(module, screen);
        return screen;
    }

    /// <summary>
    /// Returns an anonymous object tree for the tool result, with one Describe entry per top-level
    /// content item.
    /// </summary>
    public static object DescribeScreenLayout(Screen screen) => new
    {
        screenName = screen.Name,
        displayName = screen.DisplayName,
        layout = screen.Content.Children.Select(Describe).ToArray()
    };

    /// <summary>Keeps the named region's block to the given fields, adding missing ones; returns the block's field count.</summary>
    public static int SyncBlockFields(Screen screen, string regionName, IReadOnlyList<string> fieldNames, IDomainGenerationService generation)
    {
        // Searches the whole item tree depth-first, starting at the screen itself, so regions
        // nested in splits or tabs are found; the first match wins.
        var region = Flatten(screen).OfType<BlockRegion>().FirstOrDefault(r => string.Equals(r.Name, regionName, StringComparison.OrdinalIgnoreCase))
                     ?? throw new McpToolException("RegionNotFound", $"Region '{regionName}' was not found on screen '{screen.Name}'.");
        // A region with no block at all also ends up here.
        var query = region.ScreenBlock?.DataSource
                    ?? throw new McpToolException("RegionHasNoQuery", $"Region '{regionName}' has no data source.");
        switch (region.ScreenBlock)
        {
            case GridScreenBlock grid:
                // Clearing and repopulating first brings back fields an earlier sync dropped.
                // KeepFields then keeps the named ones in the generated order, not in the order of
                // fieldNames. For example, generated [Id, Name, Price] with fieldNames [price,
                // name] gives [Name, Price], and the method returns 2.
                grid.Properties.Clear();
                generation.PopulateTabScreenBlock(query, grid);
                KeepFields(grid.Properties, fieldNames);
                return grid.Properties.Count;
            case DetailsScreenBlock details:
                details.Properties.Clear();
                generation.PopulateTabScreenBlock(query, details);
                KeepFields(details.Properties, fieldNames);
                return details.Properties.Count;
            default:
                // Any other block kind, such as a chart, is rejected.
                throw new McpToolException("RegionNotSupported", $"Region '{regionName}' holds neither a grid nor a details block.");
        }
    }

    /// <summary>
    /// A null name matches only a query whose own name is null.
    /// </summary>
    private static DataQuery FindQuery(Module module, string? queryName) =>
        module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, queryName, StringComparison.OrdinalIgnoreCase))
        ?? throw new McpToolException("QueryNotFound", $"Query '{queryName}' was not found.", new { queryName });

    private static Screen AddScreen(ScreenGroup group, string screenName, string? displayName)
    {
        // The name is validated before the duplicate check.
        McpArtifactNamingRules.RequireAsciiIdentifier(screenName, "screen.name");
        if (group.Screens.Any(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase)))
        {
            throw new McpToolException("ScreenExists", $"Screen '{screenName}' already exists in group '{group.Name}'.");
        }

        var screen = new Screen { Name = screenName, DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(displayName, screenName) };
        group.Screens.Add(screen);
        return screen;
    }

    /// <summary>
    /// Region names are the query name plus "Details" or "Grid", so a query Orders gives
    /// OrdersGrid.
    /// </summary>
    private static BlockRegion CreateRegion(Module module, DataQuery query, bool details, IReadOnlyCollection<string> fieldNames, IDomainGenerationService generation)
    {
        BlockRegion region;
        if (details)
        {
            var block = new DetailsScreenBlock { DataSource = query };
            generation.PopulateTabScreenBlock(query, block);
            KeepFields(block.Properties, fieldNames);
            region = new BlockRegion { ScreenBlock = block, Name = query.Name + "Details" };
        }
        else
        {
            var block = new GridScreenBlock { DataSource = query };
            generation.PopulateTabScreenBlock(query, block);
            KeepFields(block.Properties, fieldNames);
            region = new BlockRegion { ScreenBlock = block, Name = query.Name + "Grid" };
        }

        // Actions are created only after the block has been filled and trimmed.
        generation.CreateScreenActions(module, query, region);
        return region;
    }

    /// <summary>An empty list keeps every field.</summary>
    private static void KeepFields<T>(IList<T> properties, IReadOnlyCollection<string> fieldNames) where T : ScreenBlockProperty
    {
        if (fieldNames.Count == 0)
        {
            return;
        }

        // ToList snapshots the matches so removal does not change the list being enumerated. Names
        // the block lacks are ignored, so nothing is ever added here.
        foreach (var property in properties.Where(p => !fieldNames.Contains(p.Name, StringComparer.OrdinalIgnoreCase)).ToList())
        {
            properties.Remove(property);
        }
    }

    /// <summary>
    /// Pre-order: the item itself comes first, then each child's subtree in order.
    /// </summary>
    private static IEnumerable<IScreenItem> Flatten(IScreenItem item) =>
        new[] { item }.Concat(item.Children.SelectMany(Flatten));

    /// <summary>
    /// The query and fields entries are null for items that aren't regions. Fields is also null
    /// when the block doesn't implement IScreenBlockWithFields.
    /// </summary>
    private static object Describe(IScreenItem item) => new
    {
        type = item.Type.ToString(),
        name = item.Name,
        query = (item as BlockRegion)?.ScreenBlock?.DataSource?.Name,
        fields = ((item as BlockRegion)?.ScreenBlock as IScreenBlockWithFields)?.Properties.Select(p => p.Name).ToArray(),
        children = item.Children.Select(Describe).ToArray()
    };

    /// <summary>
    /// Counts only regions holding a DashboardScreenBlock, as checked in AddDashboardWidget.
    /// </summary>
    private const int MaxDashboardWidgets = 6;

    /// <summary>
    /// The action kinds that NormalizeStandardCrudActions deduplicates.
    /// </summary>
    private static readonly ActionType[] StandardCrudActionTypes =
        [ActionType.WizardCreateNew, ActionType.WizardEdit, ActionType.DeleteEntity, ActionType.Refresh];

    /// <summary>
    /// Reads kind, or type as an alternate key, along with name and queryName; absent keys stay
    /// null.
    /// </summary>
    public static ScreenLayoutNodeSpec ParseLayoutNode(JsonElement node) => new()
    {
        Kind = McpJsonToolArguments.GetString(node, "kind", "type"),
        Name = McpJsonToolArguments.GetString(node, "name"),
        QueryName = McpJsonToolArguments.GetString(node, "queryName")
    };

    /// <summary>
    /// A missing or non-array "widgets" gives an empty array, and entries that aren't JSON objects
    /// are skipped.
    /// </summary>
    public static DashboardWidgetSpec[] ParseWidgetSpecs(JsonElement args) =>
        args.TryGetProperty("widgets", out var widgets) && widgets.ValueKind == JsonValueKind.Array
            ? widgets.EnumerateArray().Where(w => w.ValueKind == JsonValueKind.Object).Select(ParseWidgetSpec).ToArray()
            : [];

    public static DashboardWidgetSpec ParseWidgetSpec(JsonElement args)
    {
        // Absent keys stay null so ApplyDashboardWidgetSpec leaves the matching block settings
        // unchanged.
        var spec = new DashboardWidgetSpec
        {
            QueryName = McpJsonToolArguments.GetString(args, "queryName"),
            Title = McpJsonToolArguments.GetString(args, "title", "displayName"),
            ChartType = McpJsonToolArguments.GetString(args, "chartType"),
            CategoryField = McpJsonToolArguments.GetString(args, "categoryField"),
            DateGrouping = McpJsonToolArguments.GetString(args, "dateGrouping"),
            CategoryTitle = McpJsonToolArguments.GetString(args, "categoryTitle"),
            PeriodField = McpJsonToolArguments.GetString(args, "periodField"),
            UseSharedPeriod = GetOptionalBool(args, "useSharedPeriod"),
            ShowLegend = GetOptionalBool(args, "showLegend"),
            ShowTable = GetOptionalBool(args, "showTable")
        };
        // Non-object series entries are skipped; field is read with GetRequired, while aggregation
        // and title may be null.
        if (args.TryGetProperty("series", out var series) && series.ValueKind == JsonValueKind.Array)
        {
            foreach (var item in series.EnumerateArray().Where(i => i.ValueKind == JsonValueKind.Object))
            {
                spec.Series.Add((McpJsonToolArguments.GetRequired(item, "field"), McpJsonToolArguments.GetString(item, "aggregation"), McpJsonToolArguments.GetString(item, "title")));
            }
        }

        return spec;
    }

    public static void ApplyDashboardWidgetSpec(Module module, IChartLikeScreenBlock block, DashboardWidgetSpec spec)
    {
        // The query must be set first because FindField below resolves names against
        // block.DataSource. A spec without queryName resolves against the block's existing query,
        // and throws FieldNotFound if the block has none.
        if (spec.QueryName != null)
        {
            block.DataSource = FindQuery(module, spec.QueryName);
        }

        if (spec.ChartType != null)
        {
            // Parsing ignores case, and a value that fails as given is retried with "Chart"
            // appended, so "Bar" is also tried as "BarChart".
            block.ChartType = ParseEnum<ChartTypes>(spec.ChartType, "chartType", spec.ChartType + "Chart");
        }

        if (spec.CategoryField != null)
        {
            block.CategorySeries.EntityProperty = FindField(block, spec.CategoryField);
        }

        if (spec.DateGrouping != null)
        {
            block.CategorySeries.DateGrouping = ParseEnum<ChartDateGrouping>(spec.DateGrouping, "dateGrouping");
        }

        if (spec.CategoryTitle != null)
        {
            block.CategorySeries.DisplayName = spec.CategoryTitle;
        }

        // Given series replace the old ones entirely; an empty list keeps the existing series.
        if (spec.Series.Count > 0)
        {
            block.Series.Clear();
            foreach (var (field, aggregation, title) in spec.Series)
            {
                block.Series.Add(new ChartScreenBlockSeries
                {
                    EntityProperty = FindField(block, field),
                    Aggregation = aggregation == null ? ChartAggregation.Sum : ParseEnum<ChartAggregation>(aggregation, "aggregation"),
                    DisplayName = title
                });
            }
        }

        // Title, shared period, legend, table and period field apply only to DashboardScreenBlock;
        // other chart-like blocks ignore them.
        if (block is DashboardScreenBlock dashboard)
        {
            dashboard.DisplayName = spec.Title ?? dashboard.DisplayName;
            dashboard.UseSharedPeriod = spec.UseSharedPeriod ?? dashboard.UseSharedPeriod;
            dashboard.ShowLegend = spec.ShowLegend ?? dashboard.ShowLegend;
            dashboard.ShowTable = spec.ShowTable ?? dashboard.ShowTable;
            if (spec.PeriodField != null)
            {
                dashboard.PeriodDateSeries.EntityProperty = FindField(block, spec.PeriodField);
            }

            // Called after all the dashboard settings above have been applied.
            DashboardScreenAuthoring.TryBindSharedPeriodDate(module, dashboard);
        }

        // Runs last for every block, once the category field and date grouping are both in place.
        DashboardScreenAuthoring.NormalizeCategoryDateGrouping(module, block);
    }

    /// <summary>A widget needs a query, a category and at least one series.</summary>
    public static void ValidateDashboardWidget(Module module, IChartLikeScreenBlock block)
    {
        if (block.DataSource == null || block.CategorySeries.EntityProperty == null || block.Series.Count == 0)
        {
            throw new McpToolException("WidgetIncomplete", "A widget needs queryName, categoryField and at least one series.",
                new { query = block.DataSource?.Name, category = block.CategorySeries.EntityProperty?.Name, series = block.Series.Count });
        }
    }

    /// <summary>The first field is the category, the others are summed series.</summary>
    public static void BindChartLikeFields(IChartLikeScreenBlock block, DataQuery query, IReadOnlyList<string> fields)
    {
        // The data source must be set before FindField, which resolves names against it. For
        // example, fields [Region, Sales, Cost] give Region as the category and two Sum series; a
        // single field gives a category with no series.
        block.DataSource = query;
        block.CategorySeries.EntityProperty = FindField(block, fields[0]);
        block.Series.Clear();
        foreach (var field in fields.Skip(1))
        {
            block.Series.Add(new ChartScreenBlockSeries { EntityProperty = FindField(block, field), Aggregation = ChartAggregation.Sum });
        }
    }

    public static void RemoveSameNamedScreensFromOtherGroupsPublic(Module module, ScreenGroup keep, string screenName)
    {
        // Groups are compared by reference, so only the kept group object itself is skipped.
        foreach (var group in module.ScreenGroups.Where(g => !ReferenceEquals(g, keep)))
        {
            // ToList snapshots the matches before removal from the same collection.
            foreach (var screen in group.Screens.Where(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase)).ToList())
            {
                group.Screens.Remove(screen);
            }
        }
    }

    public static object ConfigureDashboardWidget(Module module, Screen screen, string regionName, DashboardWidgetSpec spec)
    {
        var region = FindRegion(screen, regionName);
        // Both chart blocks and dashboard blocks are accepted.
        var block = region.ScreenBlock as IChartLikeScreenBlock
                    ?? throw new McpToolException("RegionNotChart", $"Region '{regionName}' holds no chart or dashboard widget.");
        // The spec is applied before validation, so a spec that fails validation still leaves its
        // changes on the block.
        ApplyDashboardWidgetSpec(module, block, spec);
        ValidateDashboardWidget(module, block);
        return DescribeWidget(region, block);
    }

    public static object AddDashboardWidget(Module module, Screen screen, DashboardWidgetSpec spec)
    {
        // Counted before adding; the new region's name comes from this count, so with two widgets
        // present the new one is Dashboard3.
        var count = screen.GetBlockRegions().Count(r => r.ScreenBlock is DashboardScreenBlock);
        if (count >= MaxDashboardWidgets)
        {
            throw new McpToolException("TooManyWidgets", $"A dashboard holds at most {MaxDashboardWidgets} widgets.");
        }

        if (spec.QueryName == null)
        {
            throw new McpToolException("QueryRequired", "'queryName' is required.");
        }

        var block = new DashboardScreenBlock();
        ApplyDashboardWidgetSpec(module, block, spec);
        // Applies only when the spec names neither a category nor any series. The query's first
        // field then becomes the category, with a Count series over that same field. If the query
        // has no fields, both stay null and validation throws WidgetIncomplete.
        if (block.CategorySeries.EntityProperty == null && block.Series.Count == 0)
        {
            // DataSource is set at this point, because queryName was given and FindQuery either
            // found the query or threw.
            var first = block.DataSource!.Fields.FirstOrDefault();
            block.CategorySeries.EntityProperty = first;
            block.Series.Add(new ChartScreenBlockSeries { EntityProperty = first, Aggregation = ChartAggregation.Count });
            DashboardScreenAuthoring.NormalizeCategoryDateGrouping(module, block);
        }

        ValidateDashboardWidget(module, block);
        var region = new BlockRegion { Name = "Dashboard" + (count + 1), ScreenBlock = block };
        // The widget is added at the top level of the screen content.
        screen.Content.Children.Add(region);
        return DescribeWidget(region, block);
    }

    public static object RemoveDashboardWidget(Module module, Screen screen, string regionName)
    {
        var region = FindRegion(screen, regionName);
        // Chart regions that are not dashboard widgets are rejected.
        if (region.ScreenBlock is not DashboardScreenBlock)
        {
            throw new McpToolException("RegionNotDashboardWidget", $"Region '{regionName}' is not a dashboard widget.");
        }

        // Finds the region's parent as the first tree item whose children contain it, then removes
        // the region there.
        Flatten(screen).First(item => item.Children.Contains(region)).Children.Remove(region);
        // The reported widget count is taken after the removal.
        return new { screenName = screen.Name, removed = regionName, widgetCount = screen.GetBlockRegions().Count(r => r.ScreenBlock is DashboardScreenBlock) };
    }

    public static object SetSplitRatio(Screen screen, string splitName, double ratio)
    {
        // Open interval: 0.3 is accepted, while 0 and 1 are rejected.
        if (ratio <= 0 || ratio >= 1)
        {
            throw new McpToolException("InvalidArguments", "'ratio' must lie between 0 and 1.", new { ratio });
        }

        // Searches the whole tree, and the first match by name wins.
        var split = Flatten(screen).OfType<SplitContainer>().FirstOrDefault(s => string.Equals(s.Name, splitName, StringComparison.OrdinalIgnoreCase))
                    ?? throw new McpToolException("SplitNotFound", $"Split container '{splitName}' was not found on screen '{screen.Name}'.");
        split.PanelsRatio = ratio;
        return new { screenName = screen.Name, splitName, ratio };
    }

    /// <summary>Keeps the first standard CRUD action of each kind on the region and drops repeats.</summary>
    public static void NormalizeStandardCrudActions(BlockRegion region)
    {
        // GroupBy keeps first-seen order within each group, so Skip(1) drops the later repeats:
        // [Refresh, Edit, Refresh] becomes [Refresh, Edit]. Actions outside the standard kinds are
        // untouched, and ToList snapshots the list before removal.
        foreach (var repeat in region.Actions.OfType<IAction>()
                     .Where(a => StandardCrudActionTypes.Contains(a.ActionType))
                     .GroupBy(a => a.ActionType)
                     .SelectMany(g => g.Skip(1))
                     .ToList())
        {
            region.Actions.Remove(repeat);
        }
    }

    /// <summary>Gives each grid region (all, or the named ones) the Create, Edit, Delete and Refresh actions it lacks.</summary>
    public static void AddCrudActionsToGridRegions(Module module, Screen screen, string wizardName, IReadOnlyList<string>? regionNames = null)
    {
        // The wizard is resolved before any region is changed.
        var wizard = module.Wizards.FirstOrDefault(w => string.Equals(w.Name, wizardName, StringComparison.OrdinalIgnoreCase))
                     ?? throw new McpToolException("WizardNotFound", $"Wizard '{wizardName}' was not found.");
        // A null regionNames means every grid region; names that match nothing are silently
        // skipped.
        foreach (var region in screen.GetBlockRegions().Where(r => r.ScreenBlock is GridScreenBlock
                     && (regionNames == null || regionNames.Contains(r.Name, StringComparer.OrdinalIgnoreCase))))
        {
            // Only missing kinds are added, so repeated calls don't duplicate actions.
            var present = region.Actions.OfType<IAction>().Select(a => a.ActionType).ToHashSet();
            if (!present.Contains(ActionType.WizardCreateNew))
                region.Actions.Add(new WizardAction(ActionType.WizardCreateNew) { Name = "Create", Wizard = wizard });
            if (!present.Contains(ActionType.WizardEdit))
                region.Actions.Add(new WizardAction(ActionType.WizardEdit) { Name = "Edit", Wizard = wizard });
            // Delete is added only when the block's query has a primary entity.
            if (!present.Contains(ActionType.DeleteEntity) && region.ScreenBlock!.DataSource?.PrimaryEntity is { } entity)
                region.Actions.Add(new DeleteEntityAction { Name = "Delete", Entity = entity });
            if (!present.Contains(ActionType.Refresh))
                region.Actions.Add(new RefreshAction { Name = "Refresh" });
            // Runs for each region after its actions have been added.
            ScreenCrudActionAuthoring.RepairBlockRegion(module, region);
        }
    }

    /// <summary>The grid shows the given query fields in order, or all of them when none are given.</summary>
    public static void BindGridFields(GridScreenBlock grid, DataQuery query, IReadOnlyList<string> fields)
    {
        // The data source is set first because FindField resolves names against it.
        grid.DataSource = query;
        grid.Properties.Clear();
        // An empty list takes all query fields in query order. Otherwise the given order is used,
        // and a name listed twice gives two columns. An unknown name throws FieldNotFound before
        // any column is added, but after the old columns were cleared.
        var bound = fields.Count == 0 ? grid.DataSource!.Fields.ToList() : fields.Select(f => FindField(grid, f)).ToList();
        foreach (var field in bound)
        {
            grid.Properties.Add(new GridScreenBlockProperty { EntityProperty = field });
        }
    }

    /// <summary>Adds a tab with a grid over the query; false when the query gives the grid no fields.</summary>
    public static bool TryAddChildGridTab(Module module, TabLayout tabs, DataQuery query, IDomainGenerationService generation, string tabName)
    {
        // The block is built and filled before the tabs are touched, so returning false leaves the
        // tab layout unchanged.
        var block = new GridScreenBlock { DataSource = query };
        generation.PopulateTabScreenBlock(query, block);
        if (block.Properties.Count == 0)
        {
            return false;
        }

        var region = new BlockRegion { ScreenBlock = block, Name = query.Name + "Grid" };
        generation.CreateScreenActions(module, query, region);
        // The caption is the primary entity's display name, or the tab name when the query has no
        // primary entity.
        var tab = new Tab { Name = tabName, Caption = query.PrimaryEntity?.DisplayName ?? tabName };
        tab.Content.Children.Add(region);
        tabs.Children.Add(tab);
        return true;
    }

    /// <summary>
    /// Searches screen.GetBlockRegions rather than the Flatten tree.
    /// </summary>
    private static BlockRegion FindRegion(Screen screen, string regionName) =>
        screen.GetBlockRegions().FirstOrDefault(r => string.Equals(r.Name, regionName, StringComparison.OrdinalIgnoreCase))
        ?? throw new McpToolException("RegionNotFound", $"Region '{regionName}' was not found on screen '{screen.Name}'.");

    /// <summary>
    /// A block with no data source also throws FieldNotFound, with an empty query name in the
    /// message.
    /// </summary>
    private static SolveLix.CodeCruiser.Data.Contracts.Common.IEntityField FindField(IScreenBlock block, string name) =>
        block.DataSource?.Fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
        ?? throw new McpToolException("FieldNotFound", $"Field '{name}' is not in query '{block.DataSource?.Name}'.", new { field = name });

    /// <summary>
    /// The alternative is tried only after the value itself fails. Numeric strings also parse, as
    /// Enum.TryParse accepts them, and the error lists every member name of T.
    /// </summary>
    private static T ParseEnum<T>(string value, string argument, string? alternative = null) where T : struct, Enum =>
        Enum.TryParse<T>(value, true, out var parsed) || alternative != null && Enum.TryParse(alternative, true, out parsed)
            ? parsed
            : throw new McpToolException("InvalidArguments", $"'{argument}' must be one of {string.Join(", ", Enum.GetNames<T>())}.", new { value });

    /// <summary>
    /// Null when the key is absent or not a JSON boolean, so the string "true" gives null.
    /// </summary>
    private static bool? GetOptionalBool(JsonElement args, string name) =>
        args.TryGetProperty(name, out var value) && value.ValueKind is JsonValueKind.True or JsonValueKind.False ? value.GetBoolean() : null;

    /// <summary>
    /// Echoes the widget's resulting configuration back to the caller.
    /// </summary>
    private static object DescribeWidget(BlockRegion region, IChartLikeScreenBlock block) => new
    {
        regionName = region.Name,
        query = block.DataSource?.Name,
        chartType = block.ChartType.ToString(),
        category = block.CategorySeries.EntityProperty?.Name,
        series = block.Series.Select(s => new { field = s.EntityProperty?.Name, aggregation = s.Aggregation.ToString() }).ToArray()
    };
}
