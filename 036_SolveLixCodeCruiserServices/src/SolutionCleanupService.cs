/*
 * Repairs a solution's module in place, dropping or rebinding model references that no longer
 * point at live objects and writing each repair to a trace. CleanUp walks the module in a fixed
 * order: relations, data objects, data queries, screen regions and their actions, two module-wide
 * screen repair passes, then wizards. Each section wraps the caller's trace in a FormatTrace whose
 * prefix names the item being checked. ChangeTypeDataObjectProperty handles a change of a plain
 * property's data type by converting filter constants and constant wizard inputs tied to that
 * property. Further private helpers restructure the module directly: trimming generated queries
 * and screen block fields, moving a screen between groups, and making one entity a one-to-one
 * dependent of another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Common.Logging;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Services
{
    public sealed partial class SolutionCleanupService : ISolutionCleanupService
    {
        /// <summary>
        /// Mutates solution.Module directly after casting it to the concrete Module, so a module of
        /// another type throws InvalidCastException before anything is written. A null trace falls
        /// back to EmptyTrace.Instance. The result object is built with no arguments, so the
        /// repairs are reported only through the trace and seen in the changed model.
        /// </summary>
        public CleapUpResult CleanUp(ISolution solution, ITrace trace = null)
        {
            if(trace == null)
            {
                trace = EmptyTrace.Instance;
            }
            var errors = false;
            var module = (Module)solution.Module;
            // Paired with WriteEndHeader at the end of the method; every section's output falls
            // between the two headers.
            trace.WriteStartHeader("Cleaning");
            
            // Cleaning relations
            foreach(var relation in module.GetAllRelations())
            {
                // A FormatTrace is made per relation so every line written for it carries the
                // relation's name.
                var formatTrace = new FormatTrace(trace, "{0}. Relation '" + relation.Name + "'");

                // ToArray snapshots the matching fields before RemoveField changes
                // relation.Fields, so the loop never enumerates a collection it is modifying. A
                // field with no ParentField is dropped; its ChildField name is still read for the
                // trace line.
                foreach(var field in relation.Fields.Where(relationField => relationField.ParentField == null).ToArray())
                {
                    relation.RemoveField(field);
                    formatTrace.WriteLine("Invalid relation field '" + field.ChildField.Name + "'");
                }
            }

            // Cleaning data objects
            foreach (var entity in module.DataObjects)
            {
                var formatBaseTrace = new FormatTrace(trace, "{0}. Entity '"+ entity.Name + "'");
                // Each navigation property must be found in the Properties of the entity on the
                // other side of the relation. A missing child-side navigation property is only
                // reported and left as it is.
                foreach (var relation in entity.Relations)
                {
                    // ReSharper disable once PossibleUnintendedReferenceComparison
                    if ((relation.NavigationToChildProperty != null) && (!relation.ParentEntity.Properties.Contains(relation.NavigationToChildProperty)))
                    {
                        formatBaseTrace.WriteLine("Can't find property '" + relation.ParentEntity.Name + "." + relation.NavigationToChildProperty.Name + "'. Relation " + relation.Name);
                    }

                    // ReSharper disable once PossibleUnintendedReferenceComparison
                    if ((relation.NavigationToParentProperty != null) && (!relation.ChildEntity.Properties.Contains(relation.NavigationToParentProperty)))
                    {
                        // The trace line names the missing property. The relation is rebound only
                        // to a parent-navigation property of the child entity with the same name.
                        formatBaseTrace.WriteLine("Can't find property '" + relation.ChildEntity.Name + "." + relation.NavigationToParentProperty.Name + "'. Relation " + relation.Name);
                        var sameNameProperty = relation.ChildEntity.Properties.OfType<NavigationToParentDataObjectProperty>().FirstOrDefault(p => p.Name == relation.NavigationToParentProperty.Name);
                        // The first same-named match wins; with no match the relation keeps its
                        // stale reference and only the trace line records the problem.
                        if (sameNameProperty != null)
                        {
                            relation.NavigationToParentProperty = sameNameProperty;
                        }
                    }
                }

                // Only plain properties of a data object get the formatting check, while every
                // property of a data query gets it further down.
                foreach (var plainDataObjectProperty in entity.Properties.OfType<IPlainDataObjectProperty>())
                {
                    HandleWrongFormatting(module, plainDataObjectProperty, formatBaseTrace);
                }

                // Unique-index and security repairs run once per entity, after its relations and
                // properties have been checked.
                RemapDuplicateUniqueIndex(formatBaseTrace, entity);
                CleanUpSecurity(formatBaseTrace, entity, solution);
            }

            // Cleaning queries
            foreach (var query in module.DataQueries)
            {
                var formatBaseTrace = new FormatTrace(trace, "{0}. DataQuery '" + query.Name + "'");
                // The primary entity is the starting point from which each property's navigation
                // path is resolved.
                var entity = query.PrimaryEntity;

                // A property whose path no longer resolves keeps its place in the query; only its
                // Path is reset to null. The snapshot keeps iteration independent of any change to
                // Properties.
                foreach (var property in query.Properties.OfType<PathDataQueryProperty>().ToArray())
                {
                    if (!DataSourcePropertyPathExists(entity, property))
                    {
                        formatBaseTrace.Write("Reset path for property '" + property.Name + "'");
                        property.Path = null;
                        trace.WriteLine("Success");
                    }
                }

                var filter = query.Filter.FromXmlString();

                if (filter != null)
                {
                    // Builds a single member resolver from the query's own property links
                    // (prefixed "o."), the module's global permissions and its server contexts. A
                    // filter member for which this resolver yields an AsIsExpressionLink is
                    // treated as unresolved.
                    var memberHandler = Links.GlobalContexts(Links.Permissions(Links.PropertyMemberLinks(query, "o."), module.GlobalPermissions), module.ServerContexts);

                    // ClearMembers strips the unresolved members; changed reports whether anything
                    // was removed, and allComponents decides between dropping the whole filter and
                    // saving the reduced one.
                    var allComponents = filter.ClearMembers(member => memberHandler(member) is AsIsExpressionLink, out var changed);
                    if (changed)
                    {
                        // Example: a filter on two members where both are unresolved ends with
                        // Filter null; if only one is unresolved, the remaining filter is
                        // serialized back to XML.
                        if (allComponents)
                        {
                            query.Filter = null;
                            formatBaseTrace.WriteLine("Filter was cleared");
                        }
                        else
                        {
                            query.Filter = filter.ToXmlString();
                            formatBaseTrace.WriteLine("Filter was changed. Check changed filter for valid");
                        }
                    }
                }


                // Same index and security repairs as for data objects, applied to the query's own
                // properties and security.
                RemapDuplicateUniqueIndex(formatBaseTrace, query);
                CleanUpSecurity(formatBaseTrace, query, solution);

                foreach (var property in query.Properties)
                {
                    HandleWrongFormatting(module, property, formatBaseTrace);
                }

            }

            // Cleaning screens
            foreach (var screen in module.ScreenGroups.SelectMany(g => g.Screens))
            {
                // Recursive reaches BlockRegions nested at any depth under the screen, not only
                // its direct children.
                foreach (var region in screen.Children.Recursive().OfType<BlockRegion>())
                {
                    var formatBaseTrace = new FormatTrace(trace, "{0}. Screen '" + screen.Name + "' Region '" + region.Name + "'");
                    var blockData = region.ScreenBlock.DataSource;
                    if(blockData != null)
                    {
                        // The name match ignores case and takes the first source with that name. A
                        // blank name skips the name lookup and leaves ds null.
                        var ds = 
                            // 1) точное равенство 
                            module.GetDataSources().FirstOrDefault(source => ReferenceEquals(source, blockData))
                            // 2) если равно null — ищем по Name
                            ??  (!string.IsNullOrWhiteSpace(blockData.Name)
                                ? module.GetDataSources().FirstOrDefault(source => string.Equals(source.Name, blockData.Name, StringComparison.OrdinalIgnoreCase))
                                : null);

                        // Identity matches leave the region untouched. Updating blockData makes
                        // the entity lookup below use the rebound source.
                        if((ds is not null) && (blockData != ds))
                        {
                            formatBaseTrace.WriteLine("Rebind data source '" + blockData.Name + "'");
                            region.ScreenBlock.DataSource = ds;
                            blockData = ds;
                        }


                        // Same two-step lookup as for the data source: first the identical entity
                        // object, then a case-insensitive match on the entity's name.
                        var entity = module.GetAllEntities().FirstOrDefault(d => ReferenceEquals(d, blockData.Entity)) ?? 
                                     (blockData.Entity is not null ? module.GetAllEntities().FirstOrDefault(d => string.Equals(d.Name, blockData.Entity.Name, StringComparison.OrdinalIgnoreCase)) : null);

                        
                        // Example: a data source whose entity is named "Customer" when the module
                        // has no such entity is cleared, and the region's fields and actions are
                        // skipped. A data source with no entity at all takes the else branch with
                        // entity null.
                        if(entity is null && blockData.Entity is not null)
                        {
                            formatBaseTrace.WriteLine("Clear unknown data source '" + blockData.Entity.Name + "'");
                            region.ScreenBlock.DataSource = null;
                        }
                        else
                        {
                            if (region.ScreenBlock is IScreenBlockWithFields screenBlock)
                            {
                                // Properties are kept but unbound. With entity null, as when the
                                // data source has no entity, every property loses its
                                // EntityProperty.
                                foreach (var screenBlockProperty in screenBlock.Properties.ToArray())
                                {
                                    HandleWrongFormatting(module, screenBlockProperty, formatBaseTrace);

                                    if (entity is null || !entity.Fields.Contains(screenBlockProperty.EntityProperty))
                                    {
                                        formatBaseTrace.WriteLine("Clear unknown property " + screenBlockProperty.Name);
                                        screenBlockProperty.EntityProperty = null;
                                    }
                                }
                            }
                            // Actions are checked only for regions that have a data source and
                            // whose entity was resolved or absent. Regions without a data source
                            // never reach this loop.
                            foreach (var action in region.Actions.Recursive().OfType<IAction>())
                            {
                                var wizardAction = action as WizardAction;
                                var actionTrace = new FormatTrace(formatBaseTrace, "{0}. Action '" + action.Name + "'");

                                if (wizardAction != null)
                                {
                                    // A missing wizard is only reported, while a wizard that is
                                    // not in module.Wizards is cleared from the action.
                                    if (wizardAction.Wizard == null)
                                    {
                                        actionTrace.WriteLine("Wizard is null");
                                    }
                                    else if (!module.Wizards.Contains(wizardAction.Wizard))
                                    {
                                        actionTrace.WriteLine("Can't find wizard '" + wizardAction.Wizard.Name + "'. Action will be cleared");
                                        wizardAction.Wizard = null;
                                    }
                                }

                                // Inputs are refreshed first, so the loop below sees the input
                                // list that matches the action's current members.
                                action.RefreshInputs(actionTrace);

                                foreach (var input in action.Inputs)
                                {
                                    // A region link is broken when its region is not among this
                                    // screen's block regions. The repair looks for a region with
                                    // the same name on the screen and, inside it, a field with the
                                    // same name as the linked field.
                                    if (input.Value is RegionLinkInputValue regionLinkValue && regionLinkValue.Region != null && !screen.GetBlockRegions().Any(r => r == regionLinkValue.Region))
                                    {
                                        var regionByName = screen.GetBlockRegions().FirstOrDefault(r => r.Name == regionLinkValue.Region.Name);
                                        IEntityField field = null;

                                        if (regionByName != null)
                                        {
                                            field = regionByName.GetFields().FirstOrDefault(f => f.Name == regionLinkValue.Field.Name);
                                        }

                                        // Example: a link to 'Orders.Id' where the screen now
                                        // holds a different region named Orders that has an Id
                                        // field is rebuilt against that region; if that region
                                        // lacks Id, or no region is named Orders, the input value
                                        // is cleared.
                                        if (field == null)
                                        {
                                            actionTrace.WriteLine(string.Format("Broken region '{1}.{2}' link for parameter '{0}'. Parameter will be cleared", input.Member.Name, regionLinkValue.Region.Name, regionLinkValue.Field.Name));
                                            input.Value = null;
                                        }
                                        else
                                        {
                                            actionTrace.WriteLine(string.Format("Broken region '{1}.{2}' link for parameter  '{0}'. Parameter will be fixed", input.Member.Name, regionLinkValue.Region.Name, regionLinkValue.Field.Name));
                                            input.Value = new RegionLinkInputValue(regionByName, field);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // These module-wide repairs run after the per-region rebinding above, so they work on
            // the already repaired data sources.
            SolveLix.CodeCruiser.Data.Screens.ScreenBlockDataSourceAuthoring.RepairModuleScreenBlocks(module);
            SolveLix.CodeCruiser.Data.Screens.ScreenCrudActionAuthoring.RepairModuleScreens(module);

            // Cleaning wizards
            foreach (var wizard in module.Wizards)
            {
                var formatBaseTrace = new FormatTrace(trace, "{0}. Wizard '" + wizard.Name + "'");
                // Default inputs are refreshed against the wizard before its pages are examined.
                wizard.DefaultInputs.RefreshInputs(wizard, false, false, formatBaseTrace);

                foreach (var page in wizard.GetAllPages().OfType<StepWizardPage>())
                {
                    // The page trace wraps the outer trace, not the wizard-level one, and its
                    // prefix repeats the wizard name itself.
                    formatBaseTrace = new FormatTrace(trace, "{0}. Wizard '" + wizard.Name + "' Page '" + page.Name + "'");

                    var erd = wizard.Model;

                    // Snapshot because controls are removed during the loop. A control without a
                    // member, or whose member is not an IEntityField, is always kept.
                    foreach (var control in page.Controls.ToArray())
                    {
                        var controlProperty = control.Member?.Member as IEntityField;
                        if ((controlProperty != null) && (!erd.PropertyMembers.Contains(controlProperty)))
                        {
                            page.Controls.Remove(control);
                            formatBaseTrace.WriteLine("Remove control for unknown property " + control.Member.Member.Name);
                        }
                    }
                }
            }

            if (errors)
            {
                trace.WriteLine(null);
                trace.WriteLine("Some clean up operation(s) failed. See below");
            }

            trace.WriteEndHeader("Cleaning");

            return new CleapUpResult();
        }

        /// <summary>
        /// Groups the properties by UniqueIndex up front, so the reassignments do not change which
        /// groups are visited. In each group of more than one, the first property keeps its index
        /// and each later one gets a value from GetUniqueIndex. Example: indexes 1, 2, 2, 2 leave
        /// the first 2 alone and make two GetUniqueIndex calls for the other two.
        /// </summary>
        private static void RemapDuplicateUniqueIndex<TProperty, TKeyProperty>(ITrace trace, Entity<TProperty, TKeyProperty> entity)
            where TProperty : EntityField
            where TKeyProperty : TProperty
        {
            var repeatingProperties = entity.Properties.GroupBy(p => p.UniqueIndex).Where(g => g.Count() > 1).ToList();
            foreach (var repeatingProperty in repeatingProperties)
            {
                foreach (var item in repeatingProperty.Skip(1))
                {
                    EntityField.SetUniqueIndex(item, Entity<TProperty, TKeyProperty>.GetUniqueIndex(entity));
                    trace.WriteLine("Unique index for property '" + item.Name + "' has been changed");
                }
            }
        }

        private static void CleanUpSecurity(ITrace trace, ISecured secured, ISolution solution)
        {
            var globalPermissions = ((Module)solution.Module).GlobalPermissions;
            var securityObject = (SecurityObject)secured.Security;

            foreach (var permissionType in securityObject.GetPermissionHolders().Select(holder => holder.Type).ToArray())
            {
                var permission = securityObject.GetPermission(permissionType, false);

                if (permission == null)
                {
                    continue;
                }

                switch (permission.FunctionalType)
                {
                    case PermissionFunctionalType.Inherited:
                        break;
                    case PermissionFunctionalType.Private:
                        break;
                    case PermissionFunctionalType.FromParent:
                        break;
                    case PermissionFunctionalType.AutoGenerated:
                        securityObject.SetAutoGenerated(permissionType, false);
                        break;
                    case PermissionFunctionalType.Global:
                        if (!globalPermissions.Permissions.Contains(permission))
                        {
                            trace.WriteLine($"Can't find global permission '{((GlobalPermission)permission).Name}' for {permissionType}. Permission changed to <auto generated>");
                            securityObject.SetAutoGenerated(permissionType, false);
                        }
                        break;
                    default:
                        // An unknown functional type throws, which aborts the whole CleanUp run.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Leaves the property itself alone and rewrites only the values that depend on it. Without
        /// a converter from the old to the new type it returns at once, and results is returned as
        /// created in both paths.
        /// </summary>
        public MaintainceResults ChangeTypeDataObjectProperty(ISolution solution, IDataObject obj, IPlainDataObjectProperty property, DataTypeHandle newDataType)
        {
            var results = new MaintainceResults();

            var typeManager = solution.Module.GetTypesManager();
            var converter = typeManager.GetConverter(property.GetDataType(typeManager), newDataType);

            if (converter == null)
            {
                return results;
            }

            // Pairs each query with its path properties bound to the changed property and drops
            // only queries with an empty filter. A query with no bound properties is still
            // visited, but ChangeConstantTypes then returns its filter text unchanged.
            var queries = ((Module)solution.Module).DataQueries.Select(query => new
            {
                query, 
                properties = query.Properties.OfType<PathDataQueryProperty>().Where(p => p.DataObjectProperty == property).ToArray()

            }).ToArray().Where(c => !string.IsNullOrEmpty(c.query.Filter));

            foreach (var query in queries)
            {
                query.query.Filter = ChangeConstantTypes(query.query.Filter, query.properties, value => converter.Convert(value));
            }

            // Only wizards modelled on the changed data object get their default inputs converted.
            var wizards = solution.Module.Wizards.Where(w => w.Model == obj).ToArray();
            foreach (var wizard in wizards)
            {
                ConvertInputs(newDataType, obj, property, wizard.DefaultInputs, converter);
            }

            // Finds wizard actions on any screen item that create, edit or view through one of
            // those wizards, and converts their inputs too.
            foreach (var wizardAction in ((Module)solution.Module).ScreenGroups.SelectMany(g => g.Screens).SelectMany(s => s.Children.Recursive()).SelectMany(si => si.Actions).OfType<WizardAction>().Where(a => a.ActionType is ActionType.WizardCreateNew or ActionType.WizardEdit or ActionType.WizardView && wizards.Contains(a.Wizard)))
            {
                ConvertInputs(newDataType, obj, property, wizardAction.Inputs, converter);
            }
            
            return results;
        }

        /// <summary>
        /// For each data object, looks for a query named after it plus "Query" and strips that
        /// query down to the object's domain fields and the display fields of its dictionary
        /// parents. Properties that are not path properties are removed whatever their names.
        /// </summary>
        private static void CleanUpDataQueries(Module module)
        {
            foreach (var dataObject in module.GetAllDataObjects().ToList())
            {
                var query = module.DataQueries.FirstOrDefault(dq => dq.Name == (dataObject.Name + "Query"));

                if (query != null)
                {
                    var existingFields = dataObject.GetDomainFields().Select(f => f.Name).ToList();
                    // Example: a navigation property to a Dictionary entity Customer whose
                    // DisplayName field is Title keeps a query property named "Customer_Title".
                    var navigationFieldNames = dataObject.GetNavigationProperties()
                        .Where(np => np != null && np.Relation != null && np.Relation.ParentEntity != null && np.Relation.ParentEntity.DomainType == DomainEntityType.Dictionary)
                        .Select(np =>
                        {
                            var descriptiveField = np.Relation.ParentEntity.GetPlainProperties()?.FirstOrDefault(dp => dp.DomainType == DomainFieldType.DisplayName);
                            // A dictionary parent without a DisplayName field yields null, and the
                            // Where below drops that null.
                            return descriptiveField == null ? null : np.Relation.ParentEntity.Name + "_" + descriptiveField.Name;
                        })
                        .Where(name => name != null).ToList();

                    foreach (var queryProperty in query.Properties.Where(p => !(p is PathDataQueryProperty pathDataQueryProperty) || ((!existingFields.Contains(pathDataQueryProperty.Name)) && (!navigationFieldNames.Contains(pathDataQueryProperty.Name)))).ToList())
                    {
                        query.Properties.Remove(queryProperty);
                    }
                }
            }
        }


        /// <summary>
        /// Only the top-level content children of each screen are visited; nesting goes deeper only
        /// through split containers.
        /// </summary>
        private static void CleanUpScreens(Module module)
        {
            foreach (var screenGroup in module.ScreenGroups)
            {
                foreach (var screen in screenGroup.Screens)
                {
                    foreach (var item in screen.Content?.Children.ToList() ?? Enumerable.Empty<IScreenItem>())
                    {
                        CleanUpScreenWithDataSource(item);
                    }
                }
            }
        }

        /// <summary>
        /// Grid and details blocks are trimmed, split containers are searched panel by panel, and
        /// any other item is ignored.
        /// </summary>
        private static void CleanUpScreenWithDataSource(IScreenItem item)
        {
            switch (item)
            {
                case BlockRegion { ScreenBlock: GridScreenBlock gridBlock }:
                    CleanUpGridScreenBlock(gridBlock);
                    break;

                case BlockRegion { ScreenBlock: DetailsScreenBlock detailsBlock }:
                    CleanUpDetailsScreenBlock(detailsBlock);
                    break;

                case SplitContainer split:
                    foreach (var panel in split.Children.OfType<SplitPanel>())
                    {
                        foreach (var child in panel.Content.Children.ToList())
                        {
                            CleanUpScreenWithDataSource(child);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// A grid keeps only properties that are bound to an entity field and share their name with
        /// a primary key or display name field of the data source. Without a data source
        /// domainFields is null and nothing is removed.
        /// </summary>
        private static void CleanUpGridScreenBlock(GridScreenBlock gridBlock)
        {
            var domainFields = gridBlock.DataSource?
                .GetDomainFields()
                .Where(f => f.DomainType is DomainFieldType.PrimaryKey or DomainFieldType.DisplayName)
                .ToList();

            foreach (var prop in gridBlock.Properties.ToList())
            {
                if (domainFields != null)
                {
                    var hasValidField = 
                        prop.EntityProperty is not null && 
                        domainFields.Any(f => f.Name == prop.Name);
                    
                    if (!hasValidField)
                    {
                        gridBlock.Properties.Remove(prop);
                    }
                }
            }
        }

        /// <summary>
        /// A details block keeps only bound properties named like a domain field whose domain type
        /// is the enum's default (zero) value. Without a data source nothing is removed.
        /// </summary>
        private static void CleanUpDetailsScreenBlock(DetailsScreenBlock detailsBlock)
        {
            var domainFields = detailsBlock.DataSource?
                .GetDomainFields()
                .Where(f => f.DomainType == default(DomainFieldType))
                .ToList();

            foreach (var prop in detailsBlock.Properties.ToList())
            {
                if (domainFields != null)
                {
                    var hasValidField = 
                        prop.EntityProperty is not null && 
                        domainFields.Any(f => f.Name == prop.Name);
                    
                    if (!hasValidField)
                    {
                        detailsBlock.Properties.Remove(prop);
                    }
                }
            }
        }

        /// <summary>
        /// Converts non-null constant inputs whose member is the changed property itself, or is
        /// another property of obj with the same DataTypeKey. Each one gets a new
        /// ConstantInputValue carrying the new type and the converted value.
        /// </summary>
        private static void ConvertInputs(DataTypeHandle newDataType, IDataObject obj, IPlainDataObjectProperty property, IReadOnlyCollection<IInput> inputs, IDataTypeConverter converter)
        {
            foreach (var input in inputs.Where(i => (i.Value is ConstantInputValue civ) && (civ.Value != null) && (property.Equals(i.Member) || (obj.Properties.Contains(i.Member as IDataObjectProperty) && (i.Member.DataTypeKey == property.DataTypeKey)))))
            {
                input.Value = new ConstantInputValue(newDataType, converter.Convert(((ConstantInputValue)input.Value).Value));
            }
        }

        /// <summary>
        /// Converts only those filter constants whose member matches a link built for one of the
        /// changed fields. When nothing matches, or the filter does not parse, the original string
        /// comes back untouched, so its exact text is kept.
        /// </summary>
        private static string ChangeConstantTypes(string filter, IReadOnlyCollection<IEntityField> changedFields, Func<object, object> constantConvert)
        {
            var filterSet = filter.FromXmlString();
            var links = Links.GetPropertyMemberLinks(changedFields);
            var changed = false;
            if (filterSet != null)
            {
                // ReSharper disable once PossibleUnintendedReferenceComparison
                filterSet.HandleConstant((member, value) => { if (links.Any(f => f.FilterValue == member)) { changed = true; return constantConvert(value); } return value; });

            }

            return (!changed) ? filter : filterSet.ToXmlString();
        }

        /// <summary>
        /// All three names are resolved, with exact matching, before anything moves, so an unknown
        /// name throws and leaves the groups unchanged.
        /// </summary>
        private void MoveScreen(Module module, string sourceGroupName, string destGroupName, string screenName)
        {
            var sourceGroup = module.ScreenGroups.FirstOrDefault(g => g.Name == sourceGroupName);
            if (sourceGroup == null)
            {
                throw new ArgumentOutOfRangeException("sourceGroupName");
            }

            var screen = sourceGroup.Screens.FirstOrDefault(s => s.Name == screenName);

            if (screen == null)
            {
                throw new ArgumentOutOfRangeException("screenName");
            }

            var destGroup = module.ScreenGroups.FirstOrDefault(g => g.Name == destGroupName);
            if (destGroup == null)
            {
                throw new ArgumentOutOfRangeException("destGroupName");
            }

            sourceGroup.Screens.Remove(screen);
            destGroup.Screens.Add(screen);
        }

        /// <summary>
        /// Walks the navigation path one step at a time: each step must be a property of the
        /// current object and then becomes the move to its DataObject. The final property must
        /// belong to the object reached at the end. Example: Order → Customer → Name needs the
        /// Customer navigation in Order and Name in Customer. A null path checks the property
        /// against the starting object.
        /// </summary>
        private static bool DataSourcePropertyPathExists(IDataObject dataObject, PathDataQueryProperty property)
        {
            if (property.Path != null)
            {
                foreach (var path in property.Path.NavigationPath)
                {
                    // ReSharper disable once PossibleUnintendedReferenceComparison
                    if (!dataObject.Properties.Contains(path))
                    {
                        return false;
                    }

                    dataObject = path.DataObject;
                }
            }

            return dataObject.Properties.Contains(property.DataObjectProperty);
        }

        /// <summary>
        /// Adds to the depend entity a one-to-one relation to the named entity, together with a
        /// navigation property named after that entity, and moves that entity's queries onto the
        /// depend entity. Every First lookup, including the "Id" fields, runs before the model is
        /// changed, so a missing name throws with nothing altered.
        /// </summary>
        private static void ChangeOneToOneRelation(ITrace trace, Module module, string entityName, string dependEntityName)
        {
            trace.WriteLine(string.Format("----Replace {0} to {1} in queries ------", entityName, dependEntityName));
            var entity = module.DataObjects.First(o => o.Name == entityName);
            var vEntity = module.DataObjects.First(o => o.Name == dependEntityName);
            Relation relation = new Relation(vEntity)
            {
                ParentEntity = entity,
                Type = RelationType.OneToOne,
                Fields =
                {
                    new RelationField()
                    {
                        ParentField = vEntity.GetPlainFields().First(f => f.Name == "Id"),
                        ChildField = entity.GetPlainFields().First(f => f.Name == "Id")
                    }
                }
            };
            var property = new NavigationToParentDataObjectProperty(relation) { Name = entityName };
            relation.NavigationToParentProperty = property;
            vEntity.Properties.Add(property);
            vEntity.Relations.Add(relation);

            foreach(var query in module.DataQueries.Where(q => q.PrimaryEntity == entity))
            {
                // A query is rewritten when any of its path properties has a null path or passes
                // through the depend entity. The loop below then rewrites only properties whose
                // path is not null.
                if (!query.Properties.OfType<PathDataQueryProperty>().All(p => p.Path != null && p.Path.NavigationPath.FirstOrDefault(np => np.DataObject == vEntity) == null))
                {
                    trace.WriteLine("Handle query '" + query.Name + "'");
                    foreach (var queryProperty in query.Properties.OfType<PathDataQueryProperty>().Where(p => p.Path != null))
                    {
                        if (queryProperty.Name == "Id")
                        {
                            // The "Id" property is pointed directly at the first key field of the
                            // depend entity, with no navigation.
                            queryProperty.Path = new DataObjectPropertyPath(vEntity.Key.Fields.First(), Array.Empty<INavigationDataObjectProperty>());
                            continue;
                        }
                        // A path that already passes through the second entity loses its first
                        // step. Any other path is prefixed with the new navigation property.
                        queryProperty.Path = queryProperty.Path.NavigationPath.FirstOrDefault(np => np.DataObject == vEntity) != null ? new DataObjectPropertyPath(queryProperty.Path.Property, queryProperty.Path.NavigationPath.Skip(1).ToArray()) : new DataObjectPropertyPath(queryProperty.Path.Property, new[] { property }.Concat(queryProperty.Path.NavigationPath).ToArray());
                    }
                    // The primary entity is switched only after all paths have been rewritten
                    // relative to the depend entity.
                    query.PrimaryEntity = vEntity;
                }

            }

            // Removes the first relation of the entity whose parent is the depend entity.
            entity.Relations.Remove(entity.Relations.FirstOrDefault(r => r.ParentEntity == vEntity));
        }

        /// <summary>
        /// Writes the name of every one-to-one relation across all data objects, one per line,
        /// under a heading.
        /// </summary>
        private static void PrintOneToOneRelations(ITrace trace, Module module)
        {
            trace.WriteLine("----Print one-to-one relations  ------");

            foreach (var relation in module.DataObjects.SelectMany(o => o.Relations).Where(r => r.Type == RelationType.OneToOne))
            {
                trace.WriteLine(relation.Name);
            }
        }
        
    }
}
