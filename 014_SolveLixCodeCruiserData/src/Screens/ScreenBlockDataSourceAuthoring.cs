/*
 * Repairs screen blocks after a module's queries change, so that each block points at a data
 * source and fields that still exist in the module. RepairModuleScreenBlocks collects the module's
 * data sources once and passes every block region of every screen to RepairBlockRegion. It then
 * drops tabs whose blocks no longer resolve. RepairBlockRegion first rebinds the block's
 * DataSource through ResolveDataSource, then dispatches on the block type to rebind its properties
 * and, for charts, their series. An optional old-to-new rename map lets field bindings follow
 * renamed query fields, and properties that cannot be resolved are removed from blocks with field
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

namespace SolveLix.CodeCruiser.Data.Screens
{
    public static class ScreenBlockDataSourceAuthoring
    {
        /// <summary>
        /// Runs the full repair with no pending field renames, so bindings are matched only by
        /// instance or by their current names.
        /// </summary>
        public static void RepairModuleScreenBlocks(Module module)
        {
            RepairModuleScreenBlocks(module, null);
        }

        /// <summary>
        /// Walks every screen block in the module and rebinds its DataSource, properties, and
        /// (for charts) CategorySeries to entities that actually exist on the query.
        /// </summary>
        /// <param name="module">The module being repaired.</param>
        /// <param name="queryFieldRenames">
        /// Map of the form <c>oldName -&gt; newName</c> describing query field renames that
        /// the caller is about to apply. Screen property and chart-series bindings are
        /// resolved through this map first. Pass null or empty when no renames are pending.
        /// </param>
        public static void RepairModuleScreenBlocks(Module module, IReadOnlyDictionary<string, string> queryFieldRenames)
        {
            // Built once and shared by every region and by the tab cleanup, so GetDataSources is
            // not called again for each block.
            var dataSources = module.GetDataSources().ToArray();
            var screens = module.ScreenGroups.SelectMany(group => group.Screens);

            foreach (var screen in screens)
            {
                // All regions of a screen are repaired before its tabs are checked, so the tab
                // cleanup sees DataSources that have already been rebound.
                foreach (var region in screen.GetBlockRegions())
                {
                    RepairBlockRegion(module, region, dataSources, queryFieldRenames);
                }

                RemoveOrphanSubEntityTabs(module, screen, dataSources);
            }
        }

        /// <summary>
        /// When dataSources is omitted, the overload below builds the list from the module itself.
        /// </summary>
        public static void RepairBlockRegion(Module module, BlockRegion region, IDataSource[] dataSources = null)
        {
            RepairBlockRegion(module, region, dataSources, null);
        }

        /// <summary>
        /// See <see cref="RepairModuleScreenBlocks(Module, IReadOnlyDictionary{string,string})"/>
        /// for the <paramref name="queryFieldRenames"/> contract.
        /// </summary>
        public static void RepairBlockRegion(Module module, BlockRegion region, IDataSource[] dataSources, IReadOnlyDictionary<string, string> queryFieldRenames)
        {
            // A caller repairing a single region may pass null; the list is then built from the
            // module for this call only.
            dataSources ??= module.GetDataSources().ToArray();

            if (region.ScreenBlock is not { } block)
            {
                return;
            }

            // A block with no DataSource stays unbound, and each Repair helper below returns early
            // on its own null check.
            if (block.DataSource is not null)
            {
                var resolvedDataSource = ResolveDataSource(module, block.DataSource, dataSources);

                // When nothing resolves, the stale DataSource is kept rather than cleared, and the
                // block still goes through the type-specific repair below against that old source.
                if (resolvedDataSource is not null && !ReferenceEquals(block.DataSource, resolvedDataSource))
                {
                    block.DataSource = resolvedDataSource;
                }
            }

            // Cases are tested in order, so a DetailsScreenBlock or GridScreenBlock is never
            // treated as a chart even if it also implements IChartLikeScreenBlock. Other block
            // types get only the DataSource rebind above.
            switch (block)
            {
                case DetailsScreenBlock details:
                    RepairDetailsScreenBlock(details, queryFieldRenames);
                    break;
                case GridScreenBlock grid:
                    RepairGridScreenBlock(grid, queryFieldRenames);
                    break;
                case IChartLikeScreenBlock chartLike:
                    RepairChartLikeScreenBlock(module, chartLike, queryFieldRenames);
                    break;
            }
        }

        /// <summary>
        /// Removes a tab from its TabLayout when the tab holds block regions but none of them has a
        /// DataSource that still resolves. Tabs with no block region are kept, as are tabs where at
        /// least one block resolves.
        /// </summary>
        private static void RemoveOrphanSubEntityTabs(Module module, Screen screen, IDataSource[] dataSources)
        {
            var tabLayouts = screen.Content.Children.Recursive().OfType<TabLayout>();

            foreach (var tabLayout in tabLayouts)
            {
                // The tabs are copied with ToArray because tabs are removed from Children inside
                // this loop.
                foreach (var tab in tabLayout.Children.OfType<Tab>().ToArray())
                {
                    var regions = tab.Content.Children.Recursive().OfType<BlockRegion>().ToArray();

                    if (regions.Length == 0)
                    {
                        continue;
                    }

                    bool anyMatches = regions.Any(region =>
                    {
                        // Regions without a block, or whose block has no DataSource, count as not
                        // matching.
                        var ds = region.ScreenBlock?.DataSource;
                        return ds is not null && ResolveDataSource(module, ds, dataSources) is not null;
                    });

                    if (!anyMatches)
                    {
                        tabLayout.Children.Remove(tab);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the module data source that should replace current, trying these in order: the
        /// same instance, a source with the same Name ignoring case, one named after the entity
        /// with a Query suffix, then one whose PrimaryEntity or Entity has that entity name.
        /// Returns null when none applies. For example, an unnamed stale source whose PrimaryEntity
        /// is Order resolves to OrderQuery if that exists, otherwise to the first source built on
        /// Order.
        /// </summary>
        private static IDataSource ResolveDataSource(Module module, IDataSource current, IReadOnlyList<IDataSource> dataSources)
        {
            if (dataSources.Any(candidate => ReferenceEquals(candidate, current)))
            {
                return current;
            }

            if (!string.IsNullOrWhiteSpace(current.Name))
            {
                var byName = dataSources.FirstOrDefault(candidate => string.Equals(candidate.Name, current.Name, System.StringComparison.OrdinalIgnoreCase));

                if (byName is not null)
                {
                    return byName;
                }
            }

            // PrimaryEntity takes precedence over Entity when both are set.
            string entityName = current.PrimaryEntity?.Name ?? current.Entity?.Name;

            if (!string.IsNullOrWhiteSpace(entityName))
            {
                var entityNamedQuery = dataSources.FirstOrDefault(candidate => string.Equals(candidate.Name, entityName + "Query", System.StringComparison.OrdinalIgnoreCase));

                if (entityNamedQuery is not null)
                {
                    return entityNamedQuery;
                }

                var primary = dataSources.FirstOrDefault(candidate => string.Equals(candidate.PrimaryEntity?.Name, entityName, System.StringComparison.OrdinalIgnoreCase)
                                                          || string.Equals(candidate.Entity?.Name, entityName, System.StringComparison.OrdinalIgnoreCase));

                if (primary is not null)
                {
                    return primary;
                }
            }

            return null;
        }

        /// <summary>
        /// Existing properties are rebound first. Only a details block left with no properties at
        /// all is refilled with default ones from its DataSource.
        /// </summary>
        private static void RepairDetailsScreenBlock(DetailsScreenBlock details, IReadOnlyDictionary<string, string> queryFieldRenames = null)
        {
            if (details.DataSource is null)
            {
                return;
            }

            RebindScreenBlockProperties(details, queryFieldRenames);

            if (details.Properties.Count > 0)
            {
                return;
            }

            // Default properties are every Text, Number or Date field whose name does not contain
            // Id in any case, each with a stand-alone label appearance. For example, CustomerId is
            // skipped and Name is added.
            foreach (var domainField in details.DataSource.GetDomainFields())
            {
                if (domainField.Name.AsSpan().Contains("Id".AsSpan(), StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (domainField.DomainType is DomainFieldType.Text or DomainFieldType.Number or DomainFieldType.Date)
                {
                    details.Properties.Add(new DetailsScreenBlockProperty
                    {
                        EntityProperty = domainField,
                        Appearance = new ControlLabelStandAloneAppearance(),
                    });
                }
            }
        }

        private static void RepairGridScreenBlock(GridScreenBlock grid, IReadOnlyDictionary<string, string> queryFieldRenames = null)
        {
            if (grid.DataSource is null)
            {
                return;
            }

            RebindScreenBlockProperties(grid, queryFieldRenames);
        }

        /// <summary>
        /// Rebinds the chart's field list if it has one, then CategorySeries. For a dashboard it
        /// also rebinds PeriodDateSeries before TryBindSharedPeriodDate.
        /// NormalizeCategoryDateGrouping runs last, after all series bindings are updated.
        /// </summary>
        private static void RepairChartLikeScreenBlock(Module module, IChartLikeScreenBlock chartLike, IReadOnlyDictionary<string, string> queryFieldRenames = null)
        {
            if (chartLike.DataSource is null)
            {
                return;
            }

            if (chartLike is IScreenBlockWithFields blockWithFields)
            {
                RebindScreenBlockProperties(blockWithFields, queryFieldRenames);
            }

            RebindChartProperty(chartLike.CategorySeries, chartLike.DataSource, queryFieldRenames);

            if (chartLike is DashboardScreenBlock dashboard)
            {
                RebindChartProperty(dashboard.PeriodDateSeries, chartLike.DataSource, queryFieldRenames);
                DashboardScreenAuthoring.TryBindSharedPeriodDate(module, dashboard);
            }

            DashboardScreenAuthoring.NormalizeCategoryDateGrouping(module, chartLike);
        }

        /// <summary>
        /// Rebinds one chart series property in place. Unlike RebindScreenBlockProperties, it never
        /// removes anything: with no name or no matching field, the property is left unchanged.
        /// </summary>
        private static void RebindChartProperty(ScreenBlockProperty property, IDataSource dataSource, IReadOnlyDictionary<string, string> queryFieldRenames)
        {
            string fieldName = property.EntityProperty?.Name ?? property.BindingMemberName;

            if (string.IsNullOrWhiteSpace(fieldName))
            {
                return;
            }

            // A rename is applied only when the mapped new name is non-blank; otherwise the
            // current name is used.
            if (queryFieldRenames is not null && queryFieldRenames.TryGetValue(fieldName, out var plannedName) && !string.IsNullOrWhiteSpace(plannedName))
            {
                fieldName = plannedName;
            }

            // FirstOrDefault takes the first field, in the data source's field order, that is
            // either the same instance or carries the target name.
            var match = dataSource.GetDomainFields().FirstOrDefault(field => ReferenceEquals(field, property.EntityProperty)
                || string.Equals(field.Name, fieldName, System.StringComparison.OrdinalIgnoreCase));

            if (match is not null)
            {
                property.EntityProperty = match;
            }
        }

        /// <summary>
        /// Rebinds every property's EntityProperty to a matching field on its DataSource.
        /// Uses flexible matching so that stale references (different instance but same
        /// name, or different instance but renamed via <paramref name="queryFieldRenames"/>)
        /// are repaired rather than left to reference duplicates or orphaned names.
        /// Properties that cannot be resolved are removed.
        /// </summary>
        private static void RebindScreenBlockProperties(IScreenBlockWithFields block, IReadOnlyDictionary<string, string> queryFieldRenames = null)
        {
            // Fields are read from the block's data source as a domain entity. When there are
            // none, nothing is rebound or removed.
            var dataSourceEntity = (IDomainEntity)block.DataSource;

            var fields = dataSourceEntity?.GetDomainFields().ToArray();

            if (fields is null || fields.Length == 0)
            {
                return;
            }

            // The loop walks a copy because block.Remove changes Properties while it runs.
            var snapshot = block.Properties.ToArray();

            for (int index = 0; index < snapshot.Length; index++)
            {
                var property = snapshot[index];
                // The bound field's name wins. BindingMemberName is used only for a
                // ScreenBlockProperty that has no EntityProperty.
                string fieldName = property.EntityProperty?.Name
                    ?? (property as ScreenBlockProperty)?.BindingMemberName;

                if (string.IsNullOrWhiteSpace(fieldName))
                {
                    block.Remove(property);
                    continue;
                }

                // For example, a property bound to Total with the map entry Total -> GrandTotal
                // matches the field GrandTotal. With no map entry, it matches a field named Total,
                // ignoring case.
                if (queryFieldRenames is not null && queryFieldRenames.TryGetValue(fieldName, out var plannedName) && !string.IsNullOrWhiteSpace(plannedName))
                {
                    fieldName = plannedName;
                }

                var match = fields.FirstOrDefault(field => ReferenceEquals(field, property.EntityProperty)
                    || string.Equals(field.Name, fieldName, System.StringComparison.OrdinalIgnoreCase));

                if (match is null)
                {
                    // No matching field on the new data source -- drop the property so callers
                    // don't carry a reference that downstream code would dereference.
                    block.Remove(property);
                    continue;
                }

                // Assigns only when the instance differs, so bindings that are already correct are
                // left untouched.
                if (!ReferenceEquals(property.EntityProperty, match))
                {
                    property.EntityProperty = match;
                }
            }
        }
    }
}
