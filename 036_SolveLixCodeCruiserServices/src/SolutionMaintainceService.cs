/*
 * Repairs and updates a solution model in place, using the concrete Module behind solution.Module.
 * CleanUp visits relations, data objects, data queries, the block regions of every screen with
 * their actions, and then wizards, in that order. At each step it drops or re-points references
 * that no longer resolve inside the module and reports each change to a trace; nested FormatTrace
 * objects label messages with the item being checked. ChangeTypeDataObjectProperty takes a
 * property whose data type changed and converts the constants that depend on it, in query filters,
 * wizard default inputs and the inputs of actions that call those wizards. The private static
 * helpers do the per-item work for both.
 */
using SolveLix.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolveLix.Common.Logging;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using SolveLix.DatatypeSystem;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.Data.Contracts;
using ActionType = SolveLix.CodeCruiser.Data.Contracts.Actions.ActionType;

namespace SolveLix.CodeCruiser.Services
{
    public sealed class SolutionMaintainceService : ISolutionMaintainceService
    {
        /// <summary>
        /// Mutates the solution directly rather than building a copy. The cast to Module throws
        /// InvalidCastException for any other module type, so every later step can use Module-only
        /// members such as AllRelations and ScreenGroups.
        /// </summary>
        public CleapUpResult CleanUp(ISolution solution, ITrace trace = null)
        {
            // Substituting the shared empty trace lets every later write go ahead without a null
            // check.
            trace = trace ?? EmptyTrace.Instance;
            
            var module=(Module) solution.Module;
            trace.WriteStartHeader("Cleaning");

            foreach (var relation in module.AllRelations)
            {
                // The doubled braces leave a literal "{0}" in the label, which FormatTrace fills
                // in itself; the same pattern is used for every nested trace below.
                var t = new FormatTrace(trace, $"{{0}}. Relation '{relation.Name}'");

                // Enumerating a copy lets fields be removed from relation.Fields inside the loop.
                foreach (var field in relation.Fields.ToArray())
                {
                    // A relation field with no child side cannot join anything, so it is removed
                    // outright and reported by its parent field's name.
                    if (field.ChildField == null)
                    {
                        relation.Fields.Remove(field);
                        t.WriteLine($"Invalid relation field '{field.ParentField.Name}'");
                    }
                }
            }

            foreach (var dataObject in module.DataObjects)
            {
                var t = new FormatTrace(trace, $"{{0}}. Entity '{dataObject.Name}'");

                foreach (var relation in dataObject.Relations)
                {
                    // A child navigation property missing from the parent entity is only reported
                    // and never repaired.
                    if (relation.NavigationToChildProperty!=null && !relation.ParentEntity.Properties.Contains(relation.NavigationToChildProperty))
                    {
                        t.WriteLine($"Can't find property '{relation.ParentEntity.Name}.{relation.NavigationToChildProperty.Name}'. Relation {relation.Name}");
                    }

                    // A missing parent navigation property is re-pointed to a
                    // NavigationToParentDataObjectProperty with the same name on the child entity,
                    // if one exists; otherwise it is only reported.
                    if (relation.NavigationToParentProperty != null && !relation.ChildEntity.Properties.Contains(relation.NavigationToParentProperty))
                    {
                        var missingProperty = relation.NavigationToParentProperty;
                        t.WriteLine($"Can't find property '{relation.ChildEntity.Name}.{missingProperty.Name}'. Relation {relation.Name}");
                        var sameNamed = relation.ChildEntity.Properties.OfType<NavigationToParentDataObjectProperty>().FirstOrDefault(p => p.Name == missingProperty.Name);
                        if (sameNamed != null)
                            relation.NavigationToParentProperty = sameNamed;
                    }

                    foreach (var prop in dataObject.Properties.OfType<PlainDataObjectProperty>())
                    {
                        HandleWrongFormatting(module,prop,t);
                    }
                }

                // Runs once per entity, after its relations, to give duplicated unique indexes
                // fresh values and to normalise the entity's security settings.
                RemapDuplicateUniqueIndex(t, dataObject);
                CleanUpSecurity(t, dataObject, solution);


            }

            

            foreach (var query in module.DataQueries)
            {
                var t= new FormatTrace(trace, $"{{0}}. DataQuery '{query.Name}'");
                // The query's primary entity is the root from which each property path is checked.
                var dataObject = query.PrimaryEntity;
                foreach (var prop in query.Properties.OfType<PathDataQueryProperty>().ToArray())
                {
                    // A path that no longer resolves is set to null instead of removing the
                    // property, so the property stays in the query.
                    if (!DataSourcePropertyPathExists(dataObject, prop))
                    {
                        t.Write($"Reset path for property '{prop.Name}'");
                        prop.Path = null;
                        trace.WriteLine("Success");
                    }
                }

                // Filters are stored as XML strings; when parsing yields null, the filter is left
                // untouched.
                var filter = query.Filter.FromXmlString();

                if (filter != null)
                {
                    // Member lookup is layered: property links of the query with the "o." prefix,
                    // wrapped by global permissions, then by server contexts. The predicate below
                    // selects members whose resolved link is an AsIsExpressionLink.
                    var memberHandler = Links.GlobalContexts(Links.Permissions(Links.PropertyMemberLinks(query,"o."),module.GlobalPermissions),module.ServerContexts);

                    bool isWholeCleared;
                    bool clear = filter.ClearMembers(member => memberHandler.Invoke(member) is AsIsExpressionLink, out isWholeCleared);

                    // The stored filter is written back only when isWholeCleared is true.
                    // Otherwise query.Filter keeps its original text, even if ClearMembers changed
                    // the parsed object.
                    if (isWholeCleared)
                    {
                        if (clear)
                        {
                            query.Filter = null;
                            t.WriteLine("Filter was cleared");
                        }
                        else
                        {
                            // When clear is false, the edited filter is serialised back into the
                            // query.
                            query.Filter = filter.ToXmlString();
                            t.WriteLine("Filter was changed. Check changed filter for valid");
                        }
                    }
                }

                RemapDuplicateUniqueIndex(t, query);
                CleanUpSecurity(t, query, solution);

                // Formatting is checked on every query property, not only on path properties.
                foreach (var prop in query.Properties)
                {
                    HandleWrongFormatting(module, prop, t);
                }
            }

            // Screens from all groups are flattened, and block regions are found at any depth of
            // the screen tree.
            foreach (var screen in module.ScreenGroups.SelectMany(g => g.Screens))
            {
                foreach (var blockRegion in screen.Children.Recursive().OfType<BlockRegion>())
                {
                    var t = new FormatTrace(trace, $"{{0}}. Screen '{screen.Name}' Region '{blockRegion.Name}'");
                    var blockData = blockRegion.ScreenBlock.DataSource;


                    if (blockData != null)
                    {
                        // The data source counts only if the same instance is among the module's
                        // data objects or queries. The IEntity cast gives both sides of ?? a
                        // common type.
                        var sourceEntity = module.DataObjects.FirstOrDefault(d => d==blockData.Entity) as IEntity ?? module.DataQueries.FirstOrDefault(d => d==blockData.Entity);
                      
                        if (sourceEntity == null)
                        {
                            // The local blockData still holds the old source, so the property and
                            // action checks below keep running after the source is cleared.
                            t.WriteLine($"Clear unknown data source '{((INamedObject)blockData.Entity).Name}'");
                            blockRegion.ScreenBlock.DataSource = null;
                        }

                        var propertiesBlock = blockRegion.ScreenBlock as IScreenBlockWithFields;
                        if (propertiesBlock != null)
                        {
                            foreach (var prop in propertiesBlock.Properties.ToArray())
                            {
                                HandleWrongFormatting(module, prop, t);

                                // A property is kept only if its EntityProperty is a field of the
                                // resolved source, so clearing the source above also clears every
                                // property of the block.
                                if (sourceEntity == null || !sourceEntity.Fields.Contains(prop.EntityProperty))
                                {
                                    t.WriteLine("Clear unknown property " + prop.Name);
                                    prop.EntityProperty = null;
                                }
                            }
                        }


                        foreach (var action in blockRegion.Actions.Recursive().OfType<IAction>())
                        {
                            var wizardAction = action as WizardAction;
                            var t2 = new FormatTrace(t, $"{{0}}. Action '{action.Name}'");
                            if (wizardAction != null)
                            {
                                // A null wizard is only reported, while a wizard that is not among
                                // the module's wizards is cleared.
                                if (wizardAction.Wizard == null)
                                {
                                    t2.WriteLine("Wizard is null");
                                }
                                else if (!module.Wizards.Contains(wizardAction.Wizard))
                                {
                                    t2.WriteLine($"Can't find wizard '{wizardAction.Wizard.Name}'. Action will be cleared");
                                    wizardAction.Wizard = null;
                                }
                            }

                            // Inputs are refreshed first, so the broken-link checks below see the
                            // action's current input list.
                            action.RefreshInputs(t2);
                            foreach (var input in action.Inputs)
                            {
                                var regionLinkValue = input.Value as RegionLinkInputValue;
                                // A region link is broken when its region is not on this screen by
                                // identity. Repair looks for a region with the same name and, in
                                // that region's data source, a field with the same name. For
                                // example, a link to region "Orders" and field "Id" is rebuilt
                                // when the screen has a region "Orders" whose source has a field
                                // "Id"; otherwise the input is cleared.
                                if (regionLinkValue?.Region != null && !screen.GetBlockRegions().Any(r => r==regionLinkValue.Region))
                                {
                                    var blockRegion1 =
                                        screen.GetBlockRegions().FirstOrDefault(r => r.Name == regionLinkValue.Region.Name);

                                    IEntityField field = null;
                                    if (blockRegion1 != null && blockRegion1.ScreenBlock.DataSource != null)
                                    {
                                        field = blockRegion1.ScreenBlock.DataSource.Fields.FirstOrDefault(f => f.Name == regionLinkValue.Field.Name);
                                    }

                                    if (field == null)
                                    {
                                        t2.WriteLine($"Broken region '{regionLinkValue.Region.Name}.{regionLinkValue.Field.Name}' link for parameter '{input.Member.Name}'. Parameter will be cleared");
                                        input.Value = null;
                                    }
                                    else
                                    {
                                        t2.WriteLine($"Broken region '{regionLinkValue.Region.Name}.{regionLinkValue.Field.Name}' link for parameter  '{input.Member.Name}'. Parameter will be fixed");
                                        input.Value = new RegionLinkInputValue(blockRegion1, field);
                                    }
                                }

                            }
                        }

                    }
                }
            }

            foreach (var wizard in module.Wizards)
            {
                var t=new FormatTrace(trace, $"{{0}}. Wizard '{wizard.Name}'");
                // Default inputs are refreshed against the wizard before its pages are checked.
                wizard.DefaultInputs.RefreshInputs(wizard, log: t);

                foreach (var page in wizard.GetAllPages().OfType<StepWizardPage>())
                {
                    // Page messages are labelled from the root trace, not the wizard's trace, so
                    // the label repeats the wizard name.
                    var t2 = new FormatTrace(trace, $"{{0}}. Wizard '{wizard.Name}' Page '{page.Name}'");
                    var tp = wizard.Model;
                    foreach (var control in page.Controls.ToArray())
                    {
                        // Controls whose member is missing or is not an IEntityField are kept. A
                        // field control is removed only when the wizard model's PropertyMembers no
                        // longer contain that field.
                        var member = control.Member?.Member as IEntityField;
                        if (member != null && !tp.PropertyMembers.Contains(member))
                        {
                            page.Controls.Remove(control);
                            t2.WriteLine("Remove control for unknown property " + control.Member.Member.Name);
                        }

                    }
                }
            }


            trace.WriteEndHeader("Cleaning");
            return new CleapUpResult();
        }

        /// <summary>
        /// Groups properties by UniqueIndex. In each group with more than one property, the first
        /// keeps its index and each later one receives a new index from the entity. For example,
        /// with A, B and C all at index 5, A keeps 5 while B and C are reassigned. ToList
        /// materialises the groups before any index changes.
        /// </summary>
        private static void RemapDuplicateUniqueIndex<TProperty, TKeyProperty>(ITrace trace, Entity<TProperty, TKeyProperty> entity) 
             where TProperty : EntityField where TKeyProperty : TProperty
        {
            foreach (var g in entity.Properties.GroupBy(p => p.UniqueIndex).Where(g => g.Count() > 1).ToList())
            {
                foreach (var p in g.Skip(1))
                {
                    EntityField.SetUniqueIndex(p, Entity<TProperty, TKeyProperty>.GetUniqueIndex(entity));
                    trace.WriteLine($"Unique index for property '{((TProperty)p).Name}' has been changed");
                }

            }
        }

        private static void CleanUpSecurity(ITrace trace, ISecured secured, ISolution solution)
        {
            var globalPermissions = ((Module) solution.Module).GlobalPermissions;
            var r = (SecurityObject) secured.Security;
            var values = (SecurityPermission[]) Enum.GetValues(typeof(SecurityPermission));
            foreach (var value in values)
            {
                var p=r.GetPermission(value,false);
                if(p==null)
                    continue;

                switch (p.FunctionalType)
                {
                    // Overridden and required-access permissions are left as they are.
                    case PermissionFunctionalType.Overridden:
                        break;
                    case PermissionFunctionalType.RequiredReadAccess:
                        break;
                    case PermissionFunctionalType.RequiredWriteAccess:
                        break;
                    case PermissionFunctionalType.AutoGenerated:
                        r.SetAutoGenerated(value);
                        break;
                    case PermissionFunctionalType.SolutionDefined:
                        if (!globalPermissions.Permissions.Contains(p))
                        {
                            // In this case the permission is cast to GlobalPermission to read its
                            // name.
                            trace.WriteLine($"Can't find global permission '{((GlobalPermission) p).Name}' for {value}. Permission changed to <auto generated>");
                            r.SetAutoGenerated(value);
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }


        /// <summary>
        /// Selects a converter between the property's current type and the new type; without one,
        /// nothing is changed. The obj argument picks the wizards whose Model is that data object,
        /// and only their default inputs and the actions that call them are converted.
        /// </summary>
        public MaintainceResults ChangeTypeDataObjectProperty(ISolution solution, IDataObject obj, IPlainDataObjectProperty property, DataTypeHandle newDataType)
        {
            MaintainceResults result=new MaintainceResults();

            var typesManager = solution.Module.TypesManager;
            var converter = typesManager.GetConverter(property.GetDataType(typesManager), newDataType);

            if (converter == null)
                return result;
            
            // Queries are paired with their path properties that point at the changed property,
            // and those without a filter are skipped. The sequence is materialised before any
            // filter is rewritten.
            foreach (var query in ((Module) solution.Module).DataQueries.Select(query => new
                {
                    query,
                    properties=query.Properties.OfType<PathDataQueryProperty>().Where(p => p.DataObjectProperty == property).ToArray()
                }).ToArray().Where(q=> !string.IsNullOrEmpty(q.query.Filter)))
            {
                
                query.query.Filter = ChangeConstantTypes(query.query.Filter, query.properties, converter.Convert);
            }


            // Materialised so the action filter below can test membership.
            var wizards = solution.Module.Wizards.Where(w => w.Model == obj).ToArray();
            foreach (var wizard in wizards)
            {
                ConvertInputs(newDataType, property, wizard.DefaultInputs, converter);
            }


            // Every screen item is cast to IActionOwner, so an item that does not implement it
            // throws InvalidCastException. Only CallWizard actions that target one of the selected
            // wizards are converted.
            foreach (var action in ((Module) solution.Module).ScreenGroups.SelectMany(g => g.Screens).SelectMany(s => s.Children.Recursive()).SelectMany(si => ((IActionOwner) si).Actions).OfType<WizardAction>()
                .Where(a => a.ActionType==ActionType.CallWizard && wizards.Contains(a.Wizard)))
            {
                ConvertInputs(newDataType, property, action.Inputs, converter);
            }

            return result;
        }

        private static void ConvertInputs(DataTypeHandle newDataType, IPlainDataObjectProperty property, IReadOnlyCollection<IInput> inputs, IDataTypeConverter converter)
        {
            foreach (var input in inputs.Where(i => i.DataSource.Fields.Contains(property) && i.Value is ConstantInputValue))
            {
                // Only matching inputs that hold a constant are converted. Each is replaced with a
                // new constant of the new type.
                input.Value = new ConstantInputValue(newDataType, converter.Convert(((ConstantInputValue) input.Value).Value));
            }
        }


        /// <summary>
        /// Parses the filter and, for each constant, converts its value when the constant's member
        /// equals the FilterValue of a link built for the changed fields. When nothing is
        /// converted, or parsing yields null, the original string is returned unchanged, keeping
        /// its exact text.
        /// </summary>
        static string ChangeConstantTypes(string filter, IReadOnlyCollection<IEntityField> changedFields, Func<object, object> constantConvert)
        {
            var f = filter.FromXmlString();
            var links = Links.GetPropertyMemberLinks(changedFields);
            bool changed = false;
            if (f != null)
            {
                f.HandleConstant((member,value) =>
                {
                    if (links.Any(f1 => f1.FilterValue == member))
                    {
                        changed = true;
                        return constantConvert(value);
                    }
                    return value;
                });
            }

            return changed ? f.ToXmlString() : filter;
        }

        /// <summary>
        /// Finds groups and screen by name, taking the first match of each. Each lookup throws
        /// ArgumentOutOfRangeException naming the argument it failed on. All lookups happen before
        /// any change, so a failure leaves both groups untouched.
        /// </summary>
        private void MoveScreen(Module module, string sourceGroupName, string destGroupName, string screenName)
        {
            var sourceGroup = module.ScreenGroups.FirstOrDefault(g => g.Name == sourceGroupName);
                if(sourceGroup==null)
                    throw new ArgumentOutOfRangeException(nameof(sourceGroupName));

            var screen = sourceGroup.Screens.FirstOrDefault(s => s.Name == screenName);
            if (screen == null)
                throw new ArgumentOutOfRangeException(nameof(screenName));

            var destGroup = module.ScreenGroups.FirstOrDefault(g => g.Name == destGroupName);
            if (destGroup == null)
                throw new ArgumentOutOfRangeException(nameof(destGroupName));

            sourceGroup.Screens.Remove(screen);
            destGroup.Screens.Add(screen);
        }


        /// <summary>
        /// Walks the navigation path from the root data object. Each step must be a property of the
        /// current object and moves on to that step's data object; the final property must then
        /// belong to the object reached. For a path [Customer] with property Name on an Order
        /// query, Customer must be among Order's properties and Name among Customer's. A null path
        /// means the property is checked directly on the root.
        /// </summary>
        static bool DataSourcePropertyPathExists(DataObject dataObject, PathDataQueryProperty property)
        {
            
            if (property.Path != null)
            {
                foreach (var n in property.Path.NavigationPath)
                {
                    if (!dataObject.Properties.Contains(n))
                        return false;

                    dataObject = n.DataObject;
                }
            }

            return dataObject.Properties.Contains(property.DataObjectProperty);
        }


       
        /// <summary>
        /// Links the dependent entity to the entity through a new zero-or-one-to-one relation
        /// joined on their "Id" fields, adding a navigation property named after the entity. First
        /// throws InvalidOperationException when a name or an "Id" field is missing. The relation
        /// and navigation property are added before the queries are moved over to the dependent
        /// entity.
        /// </summary>
        static void ChangeOneToOneRelation(ITrace trace, Module module, string entityName,string dependEntityName)
        {
            trace.WriteLine("----Replace "+entityName+" to "+dependEntityName+" in queries ------");
            var entity = module.DataObjects.First(o => o.Name == entityName); 
            var vEntity = module.DataObjects.First(o => o.Name == dependEntityName); 

            var r = new Relation(vEntity.DatabaseMapping.CreateRelation())
            {
                ChildEntity = vEntity,
                ParentEntity = entity,
                Type = RelationType.ZeroOrOneToOne,
            };
            r.Fields.Add(new RelationField()
            {
                ChildField = (PlainDataObjectProperty)vEntity.Fields.First(f => f.Name == "Id"),
                ParentField = (PlainDataObjectProperty)entity.Fields.First(f => f.Name == "Id")
            });

            var newParentLink = new NavigationToParentDataObjectProperty(r)
            {
                Name = entityName, 
            };

            vEntity.Properties.Add(r.NavigationToParentProperty = newParentLink);

            vEntity.Relations.Add(r);

            foreach (var q in module.DataQueries.Where(q => q.PrimaryEntity == entity))
            {
                // A query is rewritten if any path property has a null path or a path that
                // navigates to the dependent entity.
                if (!q.Properties.OfType<PathDataQueryProperty>().All(p => p.Path != null && p.Path.NavigationPath.FirstOrDefault(np=>np.DataObject==vEntity) == null))
                {
                    trace.WriteLine("Handle query '" + q.Name+"'");

                    // Properties with a null path are not touched. "Id" is remapped to the
                    // dependent entity's first key field. A path that reaches the dependent entity
                    // drops its first step, and any other path gains the new parent link in front,
                    // so it still starts from the new primary entity.
                    foreach (var p in q.Properties.OfType<PathDataQueryProperty>().Where(p=>p.Path != null))
                    {
                        if (p.Name == "Id")
                        {
                            p.Path = new DataObjectPropertyPath(vEntity.Key.Fields.First());
                        }
                        else
                        {
                            p.Path = p.Path.NavigationPath.FirstOrDefault(np => np.DataObject == vEntity) != null ? 
                                new DataObjectPropertyPath(p.Path.Property, p.Path.NavigationPath.Skip(1).ToArray()) :
                                new DataObjectPropertyPath(p.Path.Property, new[] { newParentLink }.Concat(p.Path.NavigationPath).ToArray());
                        }
                    }
                    q.PrimaryEntity = vEntity;
                }
            }

            // Removes only the first relation on the original entity whose parent is the dependent
            // entity, if there is one.
            entity.Relations.FirstOrDefault(r1 => r1.ParentEntity == vEntity)?.RemoveRelation();
        }

        static void PrintOneToOneRelations(ITrace trace, Module module)
        {
            trace.WriteLine("----Print one-to-one relations  ------");
            // Prints the name of every zero-or-one-to-one relation found in each data object's
            // relation list.
            foreach (var r in module.DataObjects.SelectMany(o => o.Relations).Where(r => r.Type == RelationType.ZeroOrOneToOne))
            {
                trace.WriteLine(r.Name);
            }
        }

        /// <summary>
        /// Re-points a property's formatting to the module's own instance, first by identity and
        /// then by name; a formatting defined elsewhere named "Currency" is replaced by the
        /// module's "Currency". With no match the result is null, which clears the formatting. A
        /// match that is not a ValueFormatting throws InvalidCastException.
        /// </summary>
        static void HandleWrongFormatting<T>(Module module, T property, ITrace trace)
            where T : ISupportValueFormatting, ITreeItemModel
        {
            var formatting = property.Formatting;
            if (formatting != null)
            {
                var correctFormatting = module.ValueFormattings.FirstOrDefault(f => f == property.Formatting);
                if (correctFormatting == null)
                {
                    correctFormatting = module.ValueFormattings.FirstOrDefault(f => f.Name == property.Formatting.Name);
                }

                property.Formatting = (ValueFormatting)correctFormatting;
            }
        }
    }
}
