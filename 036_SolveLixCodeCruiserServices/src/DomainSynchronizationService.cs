using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Synchronization;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.Data;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Services
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public class DomainSynchronizationService : IDomainSynchronizationService
    {
        private DomainGenerationService domainGenerationService;
        public DomainSynchronizationService(DomainGenerationService _domainGenerationService, IControlSetHolder _controlSetHolder, IControlPropertiesService _controlPropertiesService)
        {
            domainGenerationService = _domainGenerationService;
            ControlSetHolder = _controlSetHolder;
            ControlPropertiesService = _controlPropertiesService;
        }

        private IControlSetHolder ControlSetHolder { get; }
        private IControlPropertiesService ControlPropertiesService { get; }

        public void SynchronizeDataQueries(IModule module, ISolutionService solutionService)
        {
            SynchronizeDataQueries((Module)module, solutionService);
        }

        public void SynchronizeScreens(IModule module)
        {
            SynchronizeScreens((Module)module);
        }

        public void SynchronizeUi(IModule module, ISolutionService solutionService)
        {
            SynchronizeUi((Module)module, solutionService);
        }

        private void SynchronizeDataQueries(Module module, ISolutionService solutionService)
        {
            foreach (var item in module.GetAllDataObjects().ToList())
            {
                string queryName;
                // Only non-system entities that are not plain data entities get a query named
                // "<Entity>Query". An existing query with that name is kept and only topped up
                // below.
                if (item.DomainType != DomainEntityType.Unknown && !item.IsSystem)
                {
                    queryName = item.Name + "Query";
                    if (module.DataQueries.All(dq => dq.Name != queryName))
                    {
                        var res = new DataQuery()
                        {
                            Name = queryName,
                            PrimaryEntity = item,
                            DomainGroup = item.DomainGroup,
                            DomainType = item.DomainType
                        };
                        try
                        {
                            foreach (var property in item.GetDomainFields())
                            {
                                res.Properties.Add(new PathDataQueryProperty(DataObjectPropertyPath.Parse(property.Name, res.PrimaryEntity, '.'))
                                {
                                    Name = property.Name
                                });
                            }

                            foreach (INavigationDataObjectProperty prop in item.GetNavigationProperties())
                            {
                                var pt = prop.Relation.ParentEntity;
                                if (pt?.DomainType == DomainEntityType.Dictionary
                                    && !pt.IsSystem)
                                {
                                    // Only the first DisplayText field of the lookup parent is
                                    // used. A lookup without one contributes no column.
                                    IPlainDataObjectProperty prop1 = prop.Relation.ParentEntity.GetPlainProperties()
                                        .FirstOrDefault(p => p.DomainType == DomainFieldType.DisplayName);

                                    if (prop1 != null)
                                    {
                                        res.Properties.Add(
                                            new PathDataQueryProperty(
                                                new DataObjectPropertyPath(
                                                    prop1, new INavigationDataObjectProperty[] 
                                                    { prop }))
                                        {
                                            // The lookup column is named
                                            // "<Parent>_<DisplayTextField>", and its caption is
                                            // the parent's display name followed by the field's
                                            // display name in lower case.
                                            Name = prop.Relation.ParentEntity.Name + "_" +
                                                    prop1.Name,
                                            DisplayName = prop.Relation.ParentEntity.DisplayName + " " +
                                                    prop1.DisplayName.ToLower()
                                        });
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                        }
                        module.DataQueries.Add(res);
                    }

                    var dq = module.DataQueries.FirstOrDefault(dq => dq.Name == queryName);
                    if (dq != null)
                    {
                        foreach (var field in item.GetDomainFields())
                        {
                            // Matching is by field name only. A query field with the same name but
                            // a different path is left as it is.
                            if (dq.GetDomainFields().All(f => f.Name != field.Name))
                            {
                                var res = new PathDataQueryProperty(DataObjectPropertyPath.Parse(field.Name, dq.PrimaryEntity, '.'))
                                {
                                    Name = field.Name
                                };
                                dq.Properties.Add(res);
                            }
                        }
                        foreach (var navProp in item.GetNavigationProperties())
                        {
                            QueryFieldPathAuthoring.TryAddNavigationDictionaryDisplayField(dq, item, navProp);
                        }

                        QueryFieldPathAuthoring.EnsureChildCollectionDictionaryDisplayFields(dq, item);
                    }
                }
            }

            // Reloads the solution after queries are added or extended, before wizards and screens
            // are built from them.
            solutionService.Reload();
        }

        private void SynchronizeWizards(Module module)
        {
            List<IDataObject> allDataObjects = module.GetAllDataObjects().ToList();

            var typeManager = module.GetTypesManager();
            foreach (var dataObject in allDataObjects)
            {
                // Wizards are matched only by the name "<Entity>Wizard". An existing wizard is
                // never updated, so fields added to the entity later do not reach it.
                if (dataObject.DomainType != DomainEntityType.Unknown
                    && !dataObject.IsSystem
                    && !module.Wizards.Any(wiz => wiz.Name == dataObject.Name + "Wizard"))
                {
                    try
                    {
                        Wizard item = new Wizard(dataObject)
                        {
                            Name = dataObject.Name + "Wizard"
                        };

                        // A field whose name has "Id" as a word part ("Id", "CustomerId") is left out
                        // of the plain controls; it can instead surface as a combo box when its
                        // extracted key matches an entity. "Width" or "Valid" stay plain controls.
                        List<IDomainEntityField> list = dataObject.GetDomainFields()
                            .Where(p => !DomainGenerationService.IsIdFieldName(p.Name ?? string.Empty))
                            .ToList();

                        // Group fields by DomainGroup
                        var grouped = list
                            .Where(p => p.DomainGroup != null)
                            .GroupBy(p => p.DomainGroup)
                            .ToList();

                        List<IDataObject> allObjects = allDataObjects.ToList();

                        foreach (var group in grouped)
                        {
                            IDomainFieldGroup key = group.Key;
                            StepWizardPage item2 = new StepWizardPage
                            {
                                Name = key.Name == "default" ? key.Name + "1" : key.Name,
                                DisplayName = key.DisplayName,
                                BannerTitle = key.DisplayName
                            };

                            foreach (var field in group)
                            {
                                PropertyControl wcontainer = ControlSetHolder.CreateWizardProperty(ControlPropertiesService, field, typeManager);
                                item2.Controls.Add(wcontainer);
                            }

                            // Add ComboBox controls for parent entity reference fields to the page
                            foreach (PropertyControl comboContainer in CreateComboBoxWizardPage(typeManager, allObjects, dataObject))
                            {
                                item2.Controls.Add(comboContainer);
                            }

                            item.Items.Add(item2);
                        }

                        var ungrouped = list.Where(p => p.DomainGroup == null).ToList();
                        if (ungrouped.Any())
                        {
                            StepWizardPage item2 = new StepWizardPage
                            {
                                Name = "Ungrouped",
                                DisplayName = "Other Fields",
                                BannerTitle = "Other Fields"
                            };
                            foreach (var field in ungrouped)
                            {
                                PropertyControl wcontainer = ControlSetHolder.CreateWizardProperty(ControlPropertiesService, field, typeManager);
                                item2.Controls.Add(wcontainer);
                            }

                            // Add ComboBox controls for parent entity reference fields to the ungrouped page
                            foreach (PropertyControl comboContainer in CreateComboBoxWizardPage(typeManager, allObjects, dataObject))
                            {
                                item2.Controls.Add(comboContainer);
                            }

                            item.Items.Add(item2);
                        }
                        module.Wizards.Add(item);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        private void SynchronizeScreens(Module module)
        {
            foreach (DataQuery dataQuery in module.DataQueries.ToList())
            {
                var dataSource = dataQuery.PrimaryEntity;
                if (dataSource.DomainType != DomainEntityType.Unknown
                    && !dataSource.IsSystem)
                {
                    // Screens are only generated for master and lookup entities; other non-data
                    // entities get a query and a wizard but no screen.
                    if (dataSource.DomainType == DomainEntityType.Entity
                        || dataSource.DomainType == DomainEntityType.Dictionary)
                    {
                        string screenName = dataSource.Name;
                        string screenDisplayName = dataSource.DisplayName;
                        IDomainEntityGroup domainGroup = dataSource.DomainGroup;
                        ScreenGroup screenGroup = null;
                        if (domainGroup != null)
                        {
                            screenGroup = module.ScreenGroups.FirstOrDefault(g => g.Name == domainGroup.Name);
                            if (screenGroup == null)
                            {
                                screenGroup = new ScreenGroup()
                                {
                                    Name = domainGroup.Name,
                                    DisplayName = domainGroup.DisplayName
                                };
                                module.ScreenGroups.Add(screenGroup);
                            }
                        }

                        // Find existing screen or create a new one
                        Screen screen = null;
                        // An existing screen can only be found through its screen group. An entity
                        // without a domain group always gets a fresh screen that is never added to
                        // any group.
                        if (screenGroup != null)
                        {
                            screen = screenGroup.Screens.FirstOrDefault(s => s.Name == screenName);
                        }

                        bool isNew = false;
                        if (screen == null)
                        {
                            screen = new Screen()
                            {
                                Name = screenName,
                                DisplayName = screenDisplayName
                            };
                            isNew = true;
                        }

                        // Find or create the screen content (UI) for this screen
                        IScreenItem content = CreateOrUpdateScreenContent(dataQuery, screen, module);

                        // Set the content container unless the content is already in it
                        if (!screen.Content.Children.Any(c => ReferenceEquals(c, content)))
                        {
                            screen.Content.Children.Clear();
                            screen.Content.Children.Add(content);
                        }
                        domainGenerationService.EnsureGeneratedBlockRelations(screen);

                        // Existing screens are already in their group, so only new screens are
                        // attached.
                        if (isNew && screenGroup != null)
                        {
                            screenGroup.Screens.Add(screen);
                        }
                    }
                }
            }
        }

        public void SynchronizeUi(Module module, ISolutionService solutionService)
        {
            // Normalizes before the queries are created and again afterwards, so the screen pass
            // sees normalized queries and wizards. The order matters: screens are built from the
            // queries, so queries must be synchronized first.
            domainGenerationService.NormalizeImportedDomain(module);

            // First, sync DataQueries (creates queries for new DataObjects)
            SynchronizeDataQueries(module, solutionService);

            // Then, sync Wizards
            SynchronizeWizards(module);

            // Normalize again after data queries and wizards are synced.
            domainGenerationService.NormalizeImportedDomain(module);

            // Finally, sync Screens
            SynchronizeScreens(module);
        }

        /// <summary>
        /// Find existing screen content to preserve, or create new content.
        /// </summary>
        private IScreenItem CreateOrUpdateScreenContent(IDataSource dataQuery, SolveLix.CodeCruiser.Data.Screens.Screen screen, 
            SolveLix.CodeCruiser.Data.Module module)
        {
            // screen.Content is a GridLayout (ScreenContentContainerItem).
            // Its Children contain the actual screen items.
            var existingBlock = screen?.Content?.Children?.FirstOrDefault();

            // Only the first child of the content is synchronized; any further children are kept
            // as they are.
            if (existingBlock != null)
            {
                SyncScreenWithDataSource(existingBlock, module);
                return existingBlock;
            }
            return domainGenerationService.CreateScreenContent(dataQuery, module);
        }

        /// <summary>
        /// Synchronize an existing screen block/container with its bound data source.
        /// Updates grid columns and details properties, and repairs chart and dashboard bindings.
        /// Recursively syncs containers (SplitContainer, TabLayout).
        /// </summary>
        private void SyncScreenWithDataSource(IScreenItem item, Module module)
        {
            var typeManager = module.GetTypesManager();

            switch (item)
            {
                case BlockRegion region:
                    switch (region.ScreenBlock)
                    {
                        case GridScreenBlock gridBlock when gridBlock.DataSource is IDataSource grDs:
                            // Blocks whose data source is not an IDataSource match none of these
                            // cases and are left untouched.
                            SyncGridScreenBlock(gridBlock, grDs);
                            break;

                        case DetailsScreenBlock detailsBlock when detailsBlock.DataSource is IDataSource detDs:
                            SyncDetailsScreenBlock(detailsBlock, detDs);
                            break;

                        case ChartScreenBlock chartBlock when chartBlock.DataSource is IDataSource chtDs:
                            domainGenerationService.RepairChartScreenBlockBindings(chtDs, chartBlock, typeManager);
                            break;

                        case DashboardScreenBlock dashBlock when dashBlock.DataSource is IDataSource dashDs:
                            domainGenerationService.RepairChartScreenBlockBindings(dashDs, dashBlock, typeManager);
                            break;
                    }
                    break;

                case SplitContainer splitContainer:
                    foreach (var panel in splitContainer.Children.OfType<SplitPanel>())
                    {
                        // Children are copied with ToList before recursing so the recursive sync
                        // cannot disturb the enumeration.
                        foreach (var child in panel.Content.Children.ToList())
                        {
                            SyncScreenWithDataSource(child, module);
                        }
                    }
                    break;

                case TabLayout tabLayout:
                    foreach (var tab in tabLayout.Children.OfType<Tab>())
                    {
                        foreach (var child in tab.Content.Children.ToList())
                        {
                            SyncScreenWithDataSource(child, module);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Sync a GridScreenBlock's columns with the current DataQuery fields.
        /// </summary>
        static void SyncGridScreenBlock(GridScreenBlock gridBlock, IDataSource dataSource)
        {
            // Add missing displayable columns from the DataQuery fields
            // Skip Id columns and technical/non-displayable fields
            foreach (var field in dataSource.GetDomainFields()
                .Where(f => f.DomainType is DomainFieldType.Primary or DomainFieldType.DisplayName))
            {
                // Grids only gain Primary and DisplayName fields whose names have no "Id" word
                // part. Existing columns are never removed or reordered, and a field is skipped
                // when a column with the same property name is already present.
                if (!DomainGenerationService.IsIdFieldName(field.Name)
                    && gridBlock.Properties.All(p => p.EntityProperty?.Name != field.Name))
                {
                    gridBlock.Properties.Add(new GridScreenBlockProperty { EntityProperty = field });
                }
            }
        }

        /// <summary>
        /// Sync a DetailsScreenBlock's properties (fields) with the current DataQuery fields.
        /// </summary>
        private void SyncDetailsScreenBlock(DetailsScreenBlock detailsBlock, IDataSource dataSource)
        {
            // Add missing displayable fields from the DataQuery fields
            // Only include actual column/property fields with DomainType == Secondary (the default)
            foreach (var field in dataSource.GetDomainFields()
                .Where(f => f.DomainType == DomainFieldType.Secondary))
            {
                // Details blocks gain only Secondary (default) fields without an "Id" word part in
                // their name. Each new field uses a stand-alone label appearance, and the layout is
                // then rebuilt so the appended fields are placed.
                if (!DomainGenerationService.IsIdFieldName(field.Name)
                    && detailsBlock.Properties.All(p => p.EntityProperty?.Name != field.Name))
                {
                    detailsBlock.Properties.Add(new DetailsScreenBlockProperty 
                    { 
                        EntityProperty = field,
                        Appearance = new ControlLabelStandAloneAppearance()
                    });
                }
            }

            // Restore the standard layout of the details block
            domainGenerationService.RestoreStandardLayoutForDetailsScreenBlock(detailsBlock);
        }

        /// <summary>
        /// Create ComboBox wizard controls for parent entity reference fields.
        /// For each field whose name has "Id" as a word part (but is not "Id" itself) and that
        /// matches another DataObject by name (not a "Sys" type), create a ComboBox wizard property
        /// pointing to that target DataObject.
        /// </summary>
        private List<PropertyControl> CreateComboBoxWizardPage(
            IDataTypeManager typeManager,
            List<IDataObject> allDataObjects,
            IDataObject currentDataObject)
        {
            var controlContainers = new List<PropertyControl>();
            // Reference fields are those whose name has "Id" as a word part (case-insensitive)
            // other than a field named exactly "Id". This is the complement of the filter used for
            // ordinary wizard fields, so a field never appears both as a plain control and as a
            // combo box.
            var refFields = currentDataObject.GetDomainFields()
                        .Where(p => {
                            string name = p.Name ?? string.Empty;
                            if (name.Equals("Id", StringComparison.OrdinalIgnoreCase)) return false;
                            return DomainGenerationService.IsIdFieldName(name);
                        })
                        .ToList();
                
                if (refFields.Count == 0)
                {
                    return controlContainers;
                }

                // Build a candidate list of DataObjects that could be combo sources:
                // exclude System types (names starting with "Sys").
                var candidates = allDataObjects
                    .Where(d => d != null && d.Name != null
                        && !d.Name.StartsWith("Sys", StringComparison.OrdinalIgnoreCase))
                    .ToList();

                // Try to match each reference field name to a DataObject by convention:
                // Strip "Id" from the end → "Item" for ItemId,
                // "Location" from "LocationId", or fallback to full name match
                foreach (var refField in refFields)
                {
                    string key = ExtractEntityKey(refField.Name);
                    // A field whose key comes out empty, or which no candidate entity matches,
                    // gets no combo box.
                    if (string.IsNullOrWhiteSpace(key)) continue;

                    IDataObject match = ResolveTargetEntity(candidates, key);
                    if (match == null) continue;

                    // Create a ComboBox wizard property from this reference field 
                    // to the target DataObject
                    var comboContainer = ControlSetHolder.CreateComboBoxWizardProperty(
                        ControlPropertiesService,
                        refField,
                        typeManager,
                        match);
                    
                    controlContainers.Add(comboContainer);
                }

            return controlContainers;
        }
        private static string ExtractEntityKey(string propertyName)
        {
            if (string.IsNullOrWhiteSpace(propertyName)) return string.Empty;

            // A trailing "Id" is cut off, so "LocationId" gives "Location". Otherwise the text
            // before the last "Id" is kept, so "IdentityCode" is left to the fallback below.
            if (propertyName.EndsWith("Id", StringComparison.OrdinalIgnoreCase))
                return propertyName.Substring(0, propertyName.Length - 2);

            int idIdx = propertyName.LastIndexOf("Id", StringComparison.OrdinalIgnoreCase);
            if (idIdx > 0)
                return propertyName.Substring(0, idIdx);

            // Only reached when "Id" is absent or appears only at position 0; every occurrence is
            // then removed, so "IdCard" gives "Card". A name with no "Id" comes back unchanged.
            return RemoveIgnoreCase(propertyName, "Id");
        }

        private static string RemoveIgnoreCase(string source, string value)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(value)) return source;
            int idx = source.IndexOf(value, StringComparison.OrdinalIgnoreCase);
            // Re-searches after each removal, so an occurrence formed by joining the remaining
            // text is also removed.
            while (idx >= 0)
            {
                source = source.Remove(idx, value.Length);
                idx = source.IndexOf(value, StringComparison.OrdinalIgnoreCase);
            }
            return source;
        }

        private static IDataObject ResolveTargetEntity(
            IEnumerable<IDataObject> candidates, string key)
        {
            string keyLower = key.ToLowerInvariant();
            IDataObject best = null;
            int bestScore = 0;
            int bestLen = int.MaxValue;

            foreach (var c in candidates)
            {
                string candidateName = c.Name ?? string.Empty;
                string cl = candidateName.ToLowerInvariant();
                int score = 0;

                // Scoring: 3 for an exact case-insensitive name match, 2 when the name starts or
                // ends with the key, 1 when it merely contains it. A higher score wins; on a tie
                // the shorter candidate name wins, so for key "Item" the candidates "ItemType" and
                // "StockItemType" (both score 2 vs 1) resolve to "ItemType". Returns null when no
                // candidate scores above zero.
                if (cl == keyLower) score = 3;
                else if (cl.EndsWith(keyLower) || cl.StartsWith(keyLower)) score = 2;
                else if (cl.Contains(keyLower)) score = 1;

                if (score > 0 && (score > bestScore || (score == bestScore && candidateName.Length < bestLen)))
                {
                    best = c;
                    bestScore = score;
                    bestLen = candidateName.Length;
                }
            }

            return best;
        }
    }
}
