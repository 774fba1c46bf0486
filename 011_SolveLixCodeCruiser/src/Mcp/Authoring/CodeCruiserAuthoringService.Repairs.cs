using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal sealed partial class CodeCruiserAuthoringService
{
    /// <summary>Of two artifacts with one name the system one survives; between equals the first.</summary>
    private static T PreferSystemKeeper<T>(T keeper, T item) where T : class =>
        (item as BaseTreeItemModel)?.IsSystem == true && (keeper as BaseTreeItemModel)?.IsSystem != true ? item : keeper;

    /// <summary>
    /// Adds a grid tab to the parent screen for each child entity (all children of the screen's
    /// entity, or only the named ones) that has a query and no tab yet; returns how many were added.
    /// </summary>
    public int EnsureMissingChildTabsOnParentScreen(Module module, Screen screen, IReadOnlyList<string>? childEntityNames)
    {
        var items = Flatten(screen).ToList();
        var parent = items.OfType<BlockRegion>().Select(r => r.ScreenBlock?.DataSource?.PrimaryEntity).FirstOrDefault(e => e != null);
        if (parent == null)
        {
            return 0;
        }

        var children = module.DataObjects
            .Where(child => child.Relations.Any(r => r.ParentEntity == parent))
            .Where(child => childEntityNames == null || childEntityNames.Contains(child.Name, StringComparer.OrdinalIgnoreCase))
            .Where(child => !items.OfType<Tab>().Any(tab => string.Equals(tab.Name, child.Name, StringComparison.OrdinalIgnoreCase)))
            .ToList();
        var added = 0;
        foreach (var child in children)
        {
            var query = module.DataQueries.FirstOrDefault(q => q.PrimaryEntity == child);
            if (query == null)
            {
                continue;
            }

            var tabs = items.OfType<TabLayout>().FirstOrDefault();
            if (tabs == null)
            {
                tabs = new TabLayout();
                screen.Content.Children.Add(tabs);
                items.Add(tabs);
            }

            if (ScreenLayoutAuthoring.TryAddChildGridTab(module, tabs, query, _domainGenerationService, child.Name))
            {
                added++;
            }
        }

        if (added > 0)
        {
            _domainGenerationService.EnsureGeneratedBlockRelations(screen);
            ScreenCrudActionAuthoring.RepairScreen(module, screen);
        }

        return added;
    }

    private static IEnumerable<Data.Contracts.Screens.IScreenItem> Flatten(Data.Contracts.Screens.IScreenItem item) =>
        new[] { item }.Concat(item.Children.SelectMany(Flatten));
}
