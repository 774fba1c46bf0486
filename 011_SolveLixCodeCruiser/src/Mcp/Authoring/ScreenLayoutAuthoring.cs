using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// One node of a custom screen layout: a "grid" or "details" block over a query.
/// </summary>
internal sealed class ScreenLayoutNodeSpec
{
    public string? Kind { get; set; }

    public string? Name { get; set; }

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

    public double? TopRatio { get; set; }

    public double? BottomRatio { get; set; }

    public string[] TopGridFields { get; set; } = [];

    public string[] DetailsFields { get; set; } = [];

    public string[] TabGridFields { get; set; } = [];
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
        var query = FindQuery(module, layout.QueryName ?? defaultQueryName);
        var screen = AddScreen(group, screenName, displayName);
        var region = CreateRegion(module, query, string.Equals(layout.Kind, "details", StringComparison.OrdinalIgnoreCase), [], generation);
        region.Name = layout.Name ?? region.Name;
        screen.Content.Children.Add(region);
        ScreenCrudActionAuthoring.RepairScreen(module, screen);
        return screen;
    }

    public static Screen CreateThreeZoneScreen(Module module, ScreenGroup group, ThreeZoneScreenRequest request, IDomainGenerationService generation)
    {
        var query = FindQuery(module, request.QueryName);
        var screen = AddScreen(group, request.ScreenName, request.DisplayName);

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

    public static object DescribeScreenLayout(Screen screen) => new
    {
        screenName = screen.Name,
        displayName = screen.DisplayName,
        layout = screen.Content.Children.Select(Describe).ToArray()
    };

    /// <summary>Keeps the named region's block to the given fields, adding missing ones; returns the block's field count.</summary>
    public static int SyncBlockFields(Screen screen, string regionName, IReadOnlyList<string> fieldNames, IDomainGenerationService generation)
    {
        var region = Flatten(screen).OfType<BlockRegion>().FirstOrDefault(r => string.Equals(r.Name, regionName, StringComparison.OrdinalIgnoreCase))
                     ?? throw new McpToolException("RegionNotFound", $"Region '{regionName}' was not found on screen '{screen.Name}'.");
        var query = region.ScreenBlock?.DataSource
                    ?? throw new McpToolException("RegionHasNoQuery", $"Region '{regionName}' has no data source.");
        switch (region.ScreenBlock)
        {
            case GridScreenBlock grid:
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
                throw new McpToolException("RegionNotSupported", $"Region '{regionName}' holds neither a grid nor a details block.");
        }
    }

    private static DataQuery FindQuery(Module module, string? queryName) =>
        module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, queryName, StringComparison.OrdinalIgnoreCase))
        ?? throw new McpToolException("QueryNotFound", $"Query '{queryName}' was not found.", new { queryName });

    private static Screen AddScreen(ScreenGroup group, string screenName, string? displayName)
    {
        McpArtifactNamingRules.RequireAsciiIdentifier(screenName, "screen.name");
        if (group.Screens.Any(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase)))
        {
            throw new McpToolException("ScreenExists", $"Screen '{screenName}' already exists in group '{group.Name}'.");
        }

        var screen = new Screen { Name = screenName, DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(displayName, screenName) };
        group.Screens.Add(screen);
        return screen;
    }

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

        foreach (var property in properties.Where(p => !fieldNames.Contains(p.Name, StringComparer.OrdinalIgnoreCase)).ToList())
        {
            properties.Remove(property);
        }
    }

    private static IEnumerable<IScreenItem> Flatten(IScreenItem item) =>
        new[] { item }.Concat(item.Children.SelectMany(Flatten));

    private static object Describe(IScreenItem item) => new
    {
        type = item.Type.ToString(),
        name = item.Name,
        query = (item as BlockRegion)?.ScreenBlock?.DataSource?.Name,
        fields = ((item as BlockRegion)?.ScreenBlock as IScreenBlockWithFields)?.Properties.Select(p => p.Name).ToArray(),
        children = item.Children.Select(Describe).ToArray()
    };
}
