/*
 * Imports a database schema into a solution model. It loads the live schema and the schema mapped
 * from the solution, pairs the two up and lets callers prepare names and sync marks. It then
 * writes the marked differences back into the solution's data objects, indexes and relations. The
 * expected call order is Load, then CompareObjects, then optionally GenerateDomainNames,
 * TranslateObjectDisplayNames and SaveTranslationCache, then CompareRelations and finally Sync;
 * the steps after Load throw when the list they depend on is not built yet, except
 * SaveTranslationCache, which quietly returns. The shared state is Source, Target,
 * ComparedObjects, ComparedRelations and the cultures of the last translation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common;
using SolveLix.Common.Logging;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.Compare.Contracts;
using SolveLix.Data.Contracts;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Compare;
using SolveLix.Services.Contracts.Translation;

namespace SolveLix.CodeCruiser.Compare
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public partial class ImportManager : IImportManager
    {
        /// <summary>
        /// Used by InitializeSystemObjects to initialize the database mapping of every system data
        /// object in the solution module.
        /// </summary>
        private readonly IDatabaseSystemInitializationManager _systemInitializationManager;
        /// <summary>
        /// Passed to both compare contexts and to every IsSystem check, so what counts as a system
        /// object depends on these connection settings.
        /// </summary>
        private readonly IDatabaseConnectionSettings _connectionSettings;
        /// <summary>
        /// Backing field for Settings; the setter never stores null, so reads of Settings need no
        /// null check.
        /// </summary>
        private ImportManagerSettings _settings;

        public ImportManager(
            ISolution solution,
            [ResolveFactoryParameter] IDatabasePlatformManager platformManager,
            [ResolveFactoryParameter] IDatabaseSystemInitializationManager systemInitializationManager,
            [ResolveFactoryParameter] IDatabaseLoadManager loadManager,
            [ResolveFactoryParameter] IDatabaseCompareManager<ImportPair> compareManager,
            [ResolveFactoryParameter] IDatabaseConnectionSettings connectionSettings,
            IMappedExtractorFactory mappedExtractorFactory,
            ITranslatorFactory translatorFactory,
            AppOptions appSettingsService)
        {
            _systemInitializationManager = systemInitializationManager;
            _connectionSettings = connectionSettings;
            // Cast to the concrete Solution, which the rest of the class works with; an ISolution
            // of another type fails here with an InvalidCastException.
            Solution = (Solution)solution;
            PlatformManager = platformManager;
            LoadManager = loadManager;
            CompareManager = compareManager;
            // The extractor is built once for this platform manager and reused by every Load call.
            MappedExtractor = mappedExtractorFactory.Create(platformManager);
            TranslatorFactory = translatorFactory;
            AppSettingsService = appSettingsService;

            // Default settings, so the auto-check and singular-name options have values before any
            // caller assigns Settings.
            Settings = new ImportManagerSettings();
        }

        private IMappedExtractor MappedExtractor { get; }
        private ITranslatorFactory TranslatorFactory { get; }
        private AppOptions AppSettingsService { get; }

        ISolution IImportManager.Solution => Solution;
        public Solution Solution { get; }

        private IDatabasePlatformManager PlatformManager { get; }
        private IDatabaseLoadManager LoadManager { get; }
        private IDatabaseCompareManager<ImportPair> CompareManager { get; }

        /// <summary>
        /// Live schema read by LoadManager; null until Load runs.
        /// </summary>
        public IDatabaseSchema Source { get; private set; }

        /// <summary>
        /// Schema extracted from the solution's mappings; its Objects and Relations wrap the
        /// database objects that the compare steps pair against Source.
        /// </summary>
        public MappedDatabaseSchema Target { get; private set; }

        public ImportManagerSettings Settings
        {
            get => _settings;
            // Assigning null resets to a fresh default ImportManagerSettings instead of storing
            // null.
            set => _settings = value ?? new ImportManagerSettings();
        }

        /// <summary>
        /// The interface exposes the pair lists read-only, while the class itself keeps them as
        /// List&lt;ImportPair&gt;.
        /// </summary>
        IReadOnlyCollection<IImportPair> IImportManager.ComparedObjects => ComparedObjects;
        IReadOnlyCollection<IImportPair> IImportManager.ComparedRelations => ComparedRelations;

        /// <summary>
        /// Built by CompareObjects; null until then, which the later steps use as their
        /// not-compared-yet check.
        /// </summary>
        public List<ImportPair> ComparedObjects { get; private set; }

        /// <summary>
        /// Built by CompareRelations; Sync treats null here as no relations to sync rather than as
        /// an error.
        /// </summary>
        public List<ImportPair> ComparedRelations { get; private set; }
        
        public void InitializeSystemObjects()
        {
            // Only data objects flagged IsSystem are initialized; all others are left to the
            // import.
            foreach (var obj in Solution.Module.DataObjects.Where(o => o.IsSystem))
            {
                _systemInitializationManager.Initialize(obj.DatabaseMapping);
            }
        }
        
        public void Load()
        {
            Source = LoadManager.Load();
            // Both schemas are replaced, so earlier ComparedObjects and ComparedRelations still
            // refer to the previous schemas until the compare steps run again.
            Target = MappedExtractor.ExtractMappedDatabase(Solution, true);
        }

        public void CompareObjects()
        {
            // Fires when Load has not run or produced a null schema.
            if (Source == null || Target == null)
            {
                throw new Exception("Run Load before");
            }

            var comparer = CompareManager.DataObjectController;

            // Source objects are paired with the plain database objects behind the mapped target
            // objects, while the context receives the mapped wrappers themselves with the
            // system-edit flag and connection settings; the pairs are materialized once into a
            // list.
            ComparedObjects = comparer.MakePairs(
                Source.Objects, 
                Target.Objects.Select(m => m.DatabaseObject).Cast<IDatabaseDataObject>(), 
                new DatabaseDataObjectImportContext(Target.Objects, CompareManager, AppSettingsService.EditSystemObjects, _connectionSettings))
                .ToList();

            if (Settings.AutoCheckDataObjects)
            {
                // Non-system pairs are always auto-checked, system pairs only when
                // EditSystemObjects is on; with that option on, every pair is checked.
                CheckNonEqual(ComparedObjects.Where(o => 
                    !o.IsSystem(_connectionSettings) || 
                    AppSettingsService.EditSystemObjects && o.IsSystem(_connectionSettings)));
            }
        }

        public void GenerateDomainNames()
        {
            if (ComparedObjects == null)
            {
                throw new Exception("Run CompareObjects before");
            }

            // Added objects get a new name and display name; NonEqual objects keep theirs, but
            // their newly added field children are still named.
            foreach (var o in ComparedObjects.Where(o => o.Status == CompareStatus.Added || o.Status == CompareStatus.NonEqual))
            {
                if (o.Status == CompareStatus.Added)
                {
                    // The source name is converted with ToPascalCase and, with
                    // EntityNamesToSingular on, singularized afterwards; the display name is
                    // derived from that final name.
                    o.SolutionTarget.Name = o.Source.Settings.Name.ToPascalCase();
                    if (Settings.EntityNamesToSingular)
                    {
                        o.SolutionTarget.Name = o.SolutionTarget.Name.Singularize(false);
                    }

                    // OriginalDisplayName keeps the generated display name, so
                    // SaveTranslationCache can later map it to a manually changed one.
                    o.SolutionTarget.OriginalDisplayName = o.SolutionTarget.DisplayName = GetDisplayName(o.SolutionTarget.Name);
                }
                // The object key index is looked up once per object; FirstOrDefault leaves it null
                // when no source index is marked IsObjectKey.
                var key = ((IDatabaseDataObject)o.Source).Indexes.FirstOrDefault(i => i.Settings.IsObjectKey);

                foreach (var c in o.Children.Where(c => c.Status == CompareStatus.Added && c.Source is IDatabaseField))
                {
                    // Only a single-column key becomes Id. Example: a key over one column names
                    // that child Id; a key over two columns leaves both with their PascalCase
                    // source names; with no key, every field keeps its own name.
                    if (key != null && key.Fields.Count == 1 && key.Fields.Contains(c.Source))
                    {
                        c.SolutionTarget.Name = "Id";
                    } 
                    else
                    {
                        c.SolutionTarget.Name = c.Source.Settings.Name.ToPascalCase();
                    }

                    // The display name is derived from the final name, so a key field's display
                    // name comes from Id.
                    c.SolutionTarget.OriginalDisplayName = c.SolutionTarget.DisplayName = GetDisplayName(c.SolutionTarget.Name);
                }

            }
        }

        public void TranslateObjectDisplayNames(CultureInfo from, CultureInfo to)
        {
            if (ComparedObjects == null)
            {
                throw new Exception("Run CompareObjects before");
            }
            
            // The last cultures are cleared before the early return, so a call with equal cultures
            // also switches off SaveTranslationCache.
            LastTranslationFromCulture = null;
            LastTranslationToCulture = null;

            // Cultures are compared by Name; for example, en-US to en-US returns here without
            // touching any display name.
            if (from.Name == to.Name)
            {
                return;
            }
            
            LastTranslationFromCulture = from;
            LastTranslationToCulture = to;

            // One translator serves the whole loop; when TryTranslate returns false, that display
            // name and its manual flag stay unchanged.
            var translator = TranslatorFactory.GetTranslator(from, to);

            foreach (var o in ComparedObjects.Where(o => o.Status == CompareStatus.Added || o.Status == CompareStatus.NonEqual))
            {
                string translated;

                if (o.Status == CompareStatus.Added)
                {
                    if (translator.TryTranslate(
                        o.SolutionTarget.DisplayName,
                        out translated))
                    {
                        o.SolutionTarget.DisplayName = translated;
                        // Clearing DisplayNameManual marks the name as machine-translated, so
                        // SaveTranslationCache does not write it back as a manual correction.
                        o.SolutionTarget.DisplayNameManual = false;
                    }
                }

                foreach (var c in o.Children.Where(c => c.Status == CompareStatus.Added && c.Source is IDatabaseField))
                {
                    if (translator.TryTranslate(
                        c.SolutionTarget.DisplayName,
                        out translated))
                    {
                        c.SolutionTarget.DisplayName = translated;
                        c.SolutionTarget.DisplayNameManual = false;
                    }
                }
            }
            
        }

        public void SaveTranslationCache()
        {
            // Nothing is saved unless the last TranslateObjectDisplayNames call actually
            // translated; both cultures are set only after its ComparedObjects check, so
            // ComparedObjects is non-null below.
            if (LastTranslationFromCulture == null || LastTranslationToCulture == null)
            {
                return;
            }
            
            // The factory is asked again for the same cultures; a translator that does not
            // implement ITranslatorCache has nowhere to store corrections, so the method returns.
            var translator = TranslatorFactory.GetTranslator(LastTranslationFromCulture, LastTranslationToCulture) as ITranslatorCache;
            if (translator == null)
            {
                return;
            }

            foreach (var o in ComparedObjects.Where(o => o.Status == CompareStatus.Added || o.Status == CompareStatus.NonEqual))
            {
                if (o.Status == CompareStatus.Added)
                {
                    // Only display names still flagged manual are written, each as a mapping from
                    // OriginalDisplayName to the current DisplayName.
                    if (o.SolutionTarget.DisplayNameManual)
                    {
                        translator.ChangeTranslation(o.SolutionTarget.OriginalDisplayName, o.SolutionTarget.DisplayName);
                    }
                }

                foreach (var c in o.Children.Where(c => c.Status == CompareStatus.Added && c.Source is IDatabaseField && c.SolutionTarget.DisplayNameManual))
                {
                    translator.ChangeTranslation(c.SolutionTarget.OriginalDisplayName, c.SolutionTarget.DisplayName);
                }
            }
            
            // Flush runs once after all entries are changed, and also when no entry was changed.
            translator.Flush();

        }

        public void CompareRelations()
        {
            if (ComparedObjects == null)
            {
                throw new Exception("Run CompareObjects before");
            }

            var comparer = CompareManager.RelationController;

            // Relations are paired like objects, but the context gets only the active objects, so
            // relations are judged against entities that are unchanged or marked for sync.
            ComparedRelations = comparer.MakePairs(
                Source.Relations,
                Target.Relations.Select(m => m.DatabaseObject).Cast<IDatabaseDataObjectRelation>(),
                new DatabaseDataObjectRelationImportContext(
                    GetActiveObjectsForRelations().ToArray(), 
                    Target.Relations, 
                    AppSettingsService.EditSystemObjects, 
                    _connectionSettings))
                .ToList();

            if (Settings.AutoCheckRelations)
            {
                // Same system-object filter as in CompareObjects, applied to relation pairs.
                CheckNonEqual(ComparedRelations.Where(r => 
                    !r.IsSystem(_connectionSettings) || 
                    AppSettingsService.EditSystemObjects && r.IsSystem(_connectionSettings)));
            }
        }

        /// <summary>
        /// An object counts as active when it compares Equals or either sync flag is set; marks
        /// changed after CompareRelations do not alter the relation pairs already built.
        /// </summary>
        IEnumerable<ImportPair> GetActiveObjectsForRelations()
        {
            return ComparedObjects.Where(o => o.Status == CompareStatus.Equals || o.SyncProperties || o.SyncChildren);
        }

        public void Sync(ITrace trace = null)
        {
            if (ComparedObjects == null)
            {
                throw new Exception("Run ComparedObjects before");
            }

            if (trace == null)
            {
                // EmptyTrace lets the rest of the method write trace lines without null checks.
                trace = EmptyTrace.Instance;
            }

            trace.WriteLine("-- Objects --");
            trace.WriteLine();

            // Only pairs marked for sync by the caller or by CheckNonEqual are processed, in the
            // order of ComparedObjects.
            foreach (var o in ComparedObjects.Where(o => o.SyncProperties || o.SyncChildren))
            {
                // A marked system object while EditSystemObjects is off throws, which ends the
                // whole Sync call; objects handled before it remain applied to the solution.
                if (!AppSettingsService.EditSystemObjects && o.IsSystem(_connectionSettings))
                {
                    throw new Exception(
                        "Can't sync system object " + o.SolutionTarget.Name + ". Sync for object skipped");
                }

                // The factory creates a DataObject from the source settings and adds it to the
                // module, the remover takes it out; objName receives the text reported for this
                // object.
                var solutionObj = SyncDisplayed<DataObject, IDatabaseDataObjectSettings>(
                    o,
                    settings =>
                    {
                        var theobj = new DataObject(settings);
                        Solution.Module.DataObjects.Add(theobj);
                        return theobj;
                    },
                    obj => { Solution.Module.DataObjects.Remove(obj); }, out var objName);

                // Children are handled only for objects that are not Removed and have SyncChildren
                // set.
                if (o.SyncChildren && o.Status != CompareStatus.Removed)
                {
                    var changes = new List<string>();
                    // Properties are handled before indexes, so index fields are resolved through
                    // the children after the property pass has run.
                    foreach (var p in o.Children.Where(o => o.SyncProperties && o.SyncObj is IDatabaseField))
                    {
                        var propName = SyncDisplayed<PlainDataObjectProperty, IDatabaseFieldSettings>(
                            p,
                            settings =>
                            {
                                var theobj = new PlainDataObjectProperty(settings);
                                // If the property collection rejects the new property, the sync
                                // stops with ArgumentOutOfRangeException.
                                if (!solutionObj.Properties.Add(theobj))
                                {
                                    throw new ArgumentOutOfRangeException(nameof(settings));
                                }

                                return theobj;
                            },
                            property => solutionObj.Properties.Remove(property), out var propText);
                        if (!string.IsNullOrEmpty(propText))
                        {
                            changes.Add("Property: " + propText);
                        }
                    }

                    // Indexes go through Sync directly, so no display name is copied onto them; a
                    // newly built index takes IsObjectKey from the source settings.
                    foreach (var index in o.Children.Where(o => o.SyncProperties && o.SyncObj is IDatabaseDataObjectIndex))
                    {
                        var indexObj = Sync<DataObjectIndex, IDatabaseDataObjectIndexSettings>(
                            index,
                            settings =>
                            {
                                var theobj = new DataObjectIndex(settings) { IsObjectKey = settings.IsObjectKey };
                                if (!solutionObj.Indexes.Add(theobj))
                                {
                                    throw new ArgumentOutOfRangeException(nameof(settings));
                                }

                                return theobj;
                            },
                            i =>
                            {
                                solutionObj.Indexes.Remove(i);
                            }, out var indexText);
                        if (!string.IsNullOrEmpty(indexText))
                        {
                            changes.Add("Index: " + indexText);
                        }

                        if (indexObj != null)
                        {
                            // The IndexFields compared property must exist, since First throws
                            // otherwise; the field list is rebuilt only when that property
                            // differs.
                            if (index.Properties.First(p => p.Key.Equals(CompareManager.ObjectProperties.IndexFields)).Status != CompareStatus.Equals)
                            {
                                changes.Add("Index: " + indexObj.TraceName + " fields changed.");

                                // Each source index field is mapped to the model of the child pair
                                // whose Source is that field and cast to PlainDataObjectProperty,
                                // keeping source order.
                                var fieldsProperties = ((IDatabaseDataObjectIndex)index.Source).Fields
                                    .Select(f => o.Children.First(c => c.Source == f).SolutionTarget.Model)
                                    .Cast<PlainDataObjectProperty>();

                                indexObj.ChangeFields(fieldsProperties);

                            }
                        }
                    }

                    // When only children changed, objName is empty, so the object's model
                    // TraceName serves as the trace header.
                    if (changes.Count > 0 && string.IsNullOrEmpty(objName))
                    {
                        objName = o.SolutionTarget.Model.TraceName;
                    }
                    
                    // An object is traced only when it has a name to print; with neither a
                    // reported name nor changes, nothing is written.
                    if (!string.IsNullOrEmpty(objName))
                    {
                        trace.WriteLine("Entity: " + objName);
                        foreach (var ln in changes)
                        {
                            trace.WriteLine("   " + ln);
                        }
                        trace.WriteLine();
                    }
                }
            }

            // Relations are optional: Sync works with objects alone when CompareRelations never
            // ran.
            if (ComparedRelations != null)
            {
                // The header is printed when any relation is marked, even if every marked one is
                // filtered out below.
                if (ComparedRelations.Any(r => r.SyncProperties))
                {
                    trace.WriteLine("-- Relations --");
                }
                
                // Equals and SkippedSystemObject pairs are skipped even when marked.
                foreach (var r in ComparedRelations.Where(o => o.SyncProperties && o.Status != CompareStatus.Equals && o.Status != CompareStatus.SkippedSystemObject))
                {
                    var relationTarget = (SolutionTargetRelation)r.SolutionTarget;
                    var dbRelation = (IDatabaseDataObjectRelation)r.SyncObj;
                    // The child pair is matched on either side of the object pairs, the parent
                    // only on Source; a missing child pair skips the relation entirely.
                    var childEntityPair = ComparedObjects.FirstOrDefault(o => o.Source == dbRelation.Child || o.Target == dbRelation.Child);
                    var parentEntityPair = ComparedObjects.FirstOrDefault(o => o.Source == dbRelation.Parent);
                    
                    // Skipped only when the child entity is both Removed and marked for sync.
                    // Example: a Removed child left unmarked still lets the relation sync; a
                    // marked one does not.
                    if (childEntityPair != null && (childEntityPair.Status != CompareStatus.Removed || !childEntityPair.SyncProperties))
                    {
                        var messages = new List<string>();
                        
                        Relation relObj;
                        string relName;
                        {
                            // Entity
                            var childEntity = (DataObject) childEntityPair.SolutionTarget.Model;

                            relObj = Sync<Relation, IDatabaseDataObjectRelationSettings>(
                                r,
                                settings =>
                                {
                                    // Without a parent pair the factory returns null, so no new
                                    // relation is built.
                                    if (parentEntityPair == null)
                                    {
                                        return null;
                                    }

                                    var parentEntity = (DataObject)parentEntityPair.SolutionTarget.Model;

                                    var obj = new Relation(childEntity)
                                    {
                                        Type = relationTarget.Type,
                                        ParentEntity = parentEntity
                                    };
                                    if (!childEntity.Relations.Add(obj))
                                    {
                                        throw new ArgumentOutOfRangeException(nameof(settings));
                                    }

                                    // The navigation property on the child uses the explicit name
                                    // from the relation target when present, otherwise the parent
                                    // entity name.
                                    obj.NavigationToParentProperty = new NavigationToParentDataObjectProperty(obj)
                                    {
                                        Name = !string.IsNullOrEmpty(relationTarget.NavToParentPropertyName)
                                            ? relationTarget.NavToParentPropertyName
                                            : GetNavPropertyName(obj.ParentEntity, false)
                                    };
                                    obj.ChildEntity.AddProperty(obj.NavigationToParentProperty);
                                    
                                    messages.Add("Entity: " + obj.ChildEntity.TraceName + ". Nav property: " + obj.NavigationToParentProperty.TraceName + " added.");

                                    // Example: for a OneToMany relation with a child entity named
                                    // Order and no explicit name, the property added to the parent
                                    // takes the pluralized form of Order; for other relation types
                                    // it is Order.
                                    if (relationTarget.HasNavToChildProperty)
                                    {
                                        obj.NavigationToChildProperty = new NavigationToChildDataObjectProperty(obj)
                                        {
                                            Name = !string.IsNullOrEmpty(relationTarget.NavToChildPropertyName)
                                                ? relationTarget.NavToChildPropertyName
                                                : GetNavPropertyName(obj.ChildEntity, obj.Type == RelationType.OneToMany)
                                        };
                                        obj.ParentEntity.AddProperty(obj.NavigationToChildProperty);
                                        
                                        messages.Add("Entity: " + obj.ParentEntity.TraceName + ". Nav property: " + obj.NavigationToChildProperty.TraceName + " added.");
                                    }
                                    
                                    // A newly built relation gets its field pairs here, inside the
                                    // factory.
                                    ChangeRelationFields(obj, dbRelation, childEntityPair, parentEntityPair);

                                    return obj;
                                },
                                r =>
                                {
                                    // Removal throws when the child entity does not hold this
                                    // relation; otherwise the navigation properties the relation
                                    // carries are removed from both entities too.
                                    if (!childEntity.Relations.Remove(r))
                                    {
                                        throw new ArgumentOutOfRangeException(nameof(r));
                                    }

                                    r.ChildEntity.RemoveProperty(r.NavigationToParentProperty);
                                    
                                    messages.Add("Entity: " + r.ChildEntity.TraceName + ". Nav property: " + r.NavigationToParentProperty.TraceName + " removed.");

                                    if (r.NavigationToChildProperty != null)
                                    {
                                        r.ParentEntity.RemoveProperty(r.NavigationToChildProperty);
                                        
                                        messages.Add("Entity: " + r.ParentEntity.TraceName + ". Nav property: " + r.NavigationToChildProperty.TraceName + " removed.");
                                    }
                                }, out relName);
                        }
                        
                        // For an existing NonEqual relation, fields are rebuilt only when the
                        // child or parent field comparison differs.
                        if (relObj != null && r.Status == CompareStatus.NonEqual)
                        {
                            if (r.Properties.Where(p =>
                                        p.Key.Equals(CompareManager.ObjectProperties.RelationChildFields) ||
                                        p.Key.Equals(CompareManager.ObjectProperties.RelationParentFields))
                                    .Any(p => p.Status != CompareStatus.Equals))
                            {
                                ChangeRelationFields(relObj, dbRelation, childEntityPair, parentEntityPair);
                                messages.Add("Fields changed.");
                            }
                        }
                        
                        if (messages.Count > 0 && string.IsNullOrEmpty(relName))
                        {
                            // Fallback header: the model's TraceName, or the database relation's
                            // own name when no model exists.
                            relName = r.SolutionTarget.Model != null ? r.SolutionTarget.Model.TraceName : r.SyncObj.Settings.Name;
                        }

                        if (!string.IsNullOrEmpty(relName))
                        {
                            trace.WriteLine("Relation: " + relName);
                            foreach (var msg in messages)
                            {
                                trace.WriteLine("   " + msg);
                            }
                            trace.WriteLine();
                        }
                        
                    }
                }
            }
        }

        private static string GetNavPropertyName(IEntity entity, bool plural)
        {
            // Names are used as they are, or pluralized for to-many navigation.
            return plural ? entity.Name.Pluralize(false) : entity.Name;
        }

        private static void ChangeRelationFields(Relation relation, IDatabaseDataObjectRelation dbRelation, 
            ImportPair childEntityPair, ImportPair parentEntityPair)
        {
            // Fields are cleared and rebuilt from scratch, so repeated calls give the same result;
            // each database field pair is resolved to properties through the entity pairs, and
            // First throws when a field has no matching child pair.
            relation.Fields.Clear();
            relation.Fields.AddRange(dbRelation.Fields.Select(f => new RelationField {
                ParentField = (PlainDataObjectProperty)parentEntityPair.Children.First(c => c.Source == f.ParentField).SolutionTarget.Model,
                ChildField = (PlainDataObjectProperty)childEntityPair.Children.First(c => c.Source == f.ChildField).SolutionTarget.Model,
            }));
        }

        private T SyncDisplayed<T, TSettings>(
            ImportPair obj,
            Func<TSettings, T> createFunc,
            Action<T> removeFunc, out string message)
            where T : ITreeItemModel, IDisplayedObject, IDatabaseMapped<TSettings>
            where TSettings : IDatabaseObjectSettings
        {

            // When Sync returns a model, the display name prepared in SolutionTarget, which may
            // have been generated or translated earlier, overwrites the model's display name.
            var solutionProp = Sync(obj, createFunc, removeFunc, out message);
            if (solutionProp != null)
            {
                solutionProp.DisplayName = obj.SolutionTarget.DisplayName;
            }
            return solutionProp;
        }

        private static string GetDisplayName(string name)
        {
            // After spaces are inserted, leading and trailing spaces, tabs, line breaks,
            // underscores and hyphens are trimmed; for example, "_Order Date-" becomes "Order
            // Date".
            return NameNormalization.AddSpacesToPascalCase(name, true, true).Trim(' ', '\t', '\r', '\n', '_', '-');
        }

        /// <summary>
        /// Cultures of the last effective translation; both are null before any translation or
        /// after a same-culture call.
        /// </summary>
        private CultureInfo LastTranslationToCulture { get; set; }
        private CultureInfo LastTranslationFromCulture { get; set; }

        /// <summary>
        /// Walks pairs recursively and sets sync marks: Removed pairs are marked, NonEqual pairs
        /// are examined together with their children, and Added, Equals, None and
        /// SkippedSystemObject pairs keep their marks; any other status throws.
        /// </summary>
        private static void CheckNonEqual(IEnumerable<ImportPair> pairs)
        {
            foreach (var p in pairs)
            {
                switch (p.Status)
                {
                    case CompareStatus.None:
                        break;
                    case CompareStatus.Equals:
                        break;
                    case CompareStatus.Removed:
                        p.SyncProperties = true;
                        break;
                    case CompareStatus.NonEqual:
                        // A NonEqual pair whose difference lies only in its children ends up
                        // unmarked itself, while the differing children get marked.
                        p.SyncProperties = p.PropertiesStatus == CompareStatus.NonEqual;
                        if (p.HasChildren)
                        {
                            CheckNonEqual(p.Children);
                        }
                        break;
                    case CompareStatus.Added:
                        break;
                    case CompareStatus.SkippedSystemObject:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private string GetDisplayPropertyName<T, TSettings>(IComparedProperty p) 
            where T : ITreeItemModel, IDatabaseMapped<TSettings>
            where TSettings : IDatabaseObjectSettings
        {
            // Looks up the descriptor for the compared property and returns its display name; T
            // and TSettings only constrain the call and are not used in the body.
            return PlatformManager.ObjectPropertyDescriptors.GetDescriptor(p).DisplayName;
        }
    }
}
