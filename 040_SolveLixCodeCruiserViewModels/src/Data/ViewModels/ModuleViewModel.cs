/*
 * Presents a module model as a tree node whose children are sorted into typed folders: entities,
 * data sources, screens, wizards, programmability, types, connections, file storages, notifiers,
 * formats and controls. It also offers name-sorted lookups of the view models under those folders.
 * GetTypeFolders creates the folders and keeps them in fields. GetModelChildren supplies the
 * filtered models that the base tree places into them, after a one-time repair of the model's
 * folder list. ApplyModule rebuilds every typed folder from a replacement model, while
 * ApplyModuleLightweight syncs the folders in place; both first repair the model, swap it in, drop
 * cached domain groups and hoist misplaced mirror folders. Removing a data object first strips
 * each relation that touches it and refreshes the entities on the other end.
 */
namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels
{
    using Common;
    using SolveLix.CodeCruiser.ViewModels.Properties;
    using SolveLix.CodeCruiser.ViewModels.Data.Properties;
    using SolveLix.CodeCruiser.ViewModels.Services.Localization;
    using SolveLix.CodeCruiser.ViewModels.Services.Generation;
    using SolveLix.CodeCruiser.Data;
    using SolveLix.CodeCruiser.Data.Connections;
    using SolveLix.CodeCruiser.Data.Contexts;
    using SolveLix.CodeCruiser.Data.Contracts.Contexts;
    using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
    using SolveLix.CodeCruiser.Data.DataObjects;
    using SolveLix.CodeCruiser.Data.DataQueries;
    using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
    using SolveLix.CodeCruiser.Data.FileStorages;
    using SolveLix.CodeCruiser.Data.Formatting;
    using SolveLix.CodeCruiser.Data.Notifiers;
    using SolveLix.CodeCruiser.Data.Screens;
    using SolveLix.CodeCruiser.Data.Security;
    using SolveLix.CodeCruiser.Data.Types;
    using SolveLix.CodeCruiser.Data.Wizards;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.FileStorages;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Formatting;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Notifiers;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contexts;
    using Notifiers;
    using SolveLix.Common;
    using SolveLix.Common.Collections;
    using Resources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;
    using SolveLix.CodeCruiser.Services.Contracts.Settings;
    using SolveLix.DatatypeSystem;
    using SolveLix.Data.Contracts;
    using SolveLix.ViewModels.Properties;
    using SolveLix.ViewModels.TreeView;
    using SolveLix.ViewModels.TreeView.Attributes;
    using SolveLix.ViewModels.TreeView.Folders;
    using SolveLix.ViewModels.TreeView.Properties;
    using DataQuery = SolveLix.CodeCruiser.Data.DataQueries.DataQuery;

    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Controls;
    using SolveLix.CodeCruiser.Data.Controls;

    [AddNew(typeof(Resources), nameof(Resources.Module), NameSuffix = "NewModule", IconFileName = "module")]
    public class ModuleViewModel : BaseTreeAreaViewModel<Module, ModuleProperties>
    {
        /// <summary>
        /// Read only through AdvancedMode, which decides whether the controls folder is resynced
        /// when a module is applied.
        /// </summary>
        private readonly ISettingsService _settingsService;

        /// <summary>
        /// These fields are assigned while GetTypeFolders is being enumerated. Until then they are
        /// null, and every lookup below falls back to an empty sequence through its ?? branch.
        /// </summary>
        private TypeFolderViewModel _dataObjectsFolderViewModel;
        private TypeFolderViewModel _externalSourceDataObjectsFolderViewModel;
        private TypeFolderViewModel _screenGroupsFolderViewModel;
        private TypeFolderViewModel _dataSourcesFolderViewModel;
        private TypeFolderViewModel _wizardsFolderViewModel;
        private TypeFolderViewModel _workflowsFolderViewModel;
        private TypeFolderViewModel _agentsFolderViewModel;

        /// <summary>
        /// These six folders are not yielded on their own. GetTypeFolders nests them inside the
        /// Programmability and Types aggregate folders, so the fields are the only direct handle to
        /// them.
        /// </summary>
        private TypeFolderViewModel _clientActionServicesFolder;
        private TypeFolderViewModel _serverActionServicesFolder;
        private TypeFolderViewModel _clientContextsFolder;
        private TypeFolderViewModel _serverContextsFolder;
        private TypeFolderViewModel _connectionsFolder;
        private TypeFolderViewModel _fileStoragesFolder;
        private TypeFolderViewModel _customTypesFolder;
        private TypeFolderViewModel _enumTypesFolder;
        private TypeFolderViewModel _notifiersFolder;
        private TypeFolderViewModel _formatsFolder;
        private TypeFolderViewModel _controlsFolder;

        /// <summary>
        /// Deferred so the child search runs on first read, once the tree has children.
        /// GetModelChildren always adds Model.GlobalPermissions; if that value is null,
        /// FilterForTreeDisplay drops it and First throws on read.
        /// </summary>
        private readonly Lazy<GlobalPermissionsViewModel> _globalPermissions;

        /// <summary>
        /// The module's document is its system map (what the steps of its workflows refer to).
        /// </summary>
        public ModuleViewModel(Module model, ILocalizationService localizationService, ISettingsService settingsService, ISystemMapAreaViewModelFactory systemMapAreaFactory)
            : base(model, systemMapAreaFactory.Create)
        {
            _settingsService = settingsService;
            LocalizationService = localizationService;
            _globalPermissions = new Lazy<GlobalPermissionsViewModel>(() => FindChildren<GlobalPermissionsViewModel>().First());
        }

        internal ILocalizationService LocalizationService { get; }

        public override string DefaultIconName => "module";

        /// <summary>
        /// A new array is built on every read, so a caller that changes the returned array does not
        /// affect the next caller.
        /// </summary>
        public override Type[] SupportedChildren => new[]
        {
            typeof(DataObjectViewModel),
            typeof(DataQueryViewModel),
            typeof(ExternalSourceDataObjectViewModel),
            typeof(ClientActionImplementationServiceViewModel),
            typeof(ServerActionImplementationServiceViewModel),
            typeof(ClientGlobalContextViewModel),
            typeof(ServerGlobalContextViewModel),
            typeof(ScreenGroupViewModel),
            typeof(EnumTypeViewModel),
            typeof(CustomTypeViewModel),
            typeof(DatabaseConnectionViewModel),
            typeof(AzureConnectionViewModel),
            typeof(FileStorageViewModel),
            typeof(NotifierViewModel),
            typeof(ValueFormattingViewModel), // if you add formatting here change the GetChildrenContainer() method below!
            typeof(WizardViewModel),
            typeof(SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents.AgentDefinitionViewModel),
            typeof(SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows.WorkflowDefinitionViewModel),
            typeof(ControlViewModel) // if you add controls here change the GetChildrenContainer() method below!
        };


        public override bool SupportFolders => false;

        public override bool CanRemove => false;

        /// <summary>
        /// Mirrors the common DebugMode setting. Both apply paths skip the controls folder unless
        /// it is on.
        /// </summary>
        public bool AdvancedMode => _settingsService.Common.DebugMode;

        /// <summary>
        /// Null when the module is not placed under a SolutionMapViewModel. EditSystemObjects then
        /// falls back to false.
        /// </summary>
        public SolutionMapViewModel Solution => GetParent<SolutionMapViewModel>();

        /// <summary>
        /// Whether system objects should be shown in this module.
        /// </summary>
        public bool EditSystemObjects => Solution?.EditSystemObjects ?? false;

        public GlobalPermissionsViewModel GlobalPermissions => _globalPermissions.Value;

        /// <summary>
        /// Returns an empty sequence in every case.
        /// </summary>
        public IEnumerable<IScreenBlockViewModel> GetScreenBlocks()
        {
            return Array.Empty<IScreenBlockViewModel>();
        }

        /// <summary>
        /// Database and external-source entities are merged, Union drops repeated references, and
        /// the final OrderBy interleaves the two already-sorted lists into one name order. For
        /// example, [Account, Order] and [Customer] give Account, Customer, Order.
        /// </summary>
        public IEnumerable<IDataObjectViewModel> GetDataObjects() => GetDatabaseDataObjects()
            .Cast<IDataObjectViewModel>()
            .Union(GetExternalSourceDataObjects())
            .OrderBy(o => o.Properties.Name);

        /// <summary>
        /// Recursive walks every nesting level under the entity folder, so entities inside
        /// subfolders are included too.
        /// </summary>
        public IEnumerable<DataObjectViewModel> GetDatabaseDataObjects() => 
            (_dataObjectsFolderViewModel?.Children.Recursive().OfType<DataObjectViewModel>() 
             ?? Array.Empty<DataObjectViewModel>())
            .OrderBy(o => o.Properties.Name);

        public IEnumerable<ExternalSourceDataObjectViewModel> GetExternalSourceDataObjects() =>
            (_externalSourceDataObjectsFolderViewModel?.Children.Recursive().OfType<ExternalSourceDataObjectViewModel>() 
             ?? Array.Empty<ExternalSourceDataObjectViewModel>())
            .OrderBy(o => o.Properties.Name);

        /// <summary>
        /// Same pattern as the entity lookup: recursive search under the data-source folder, empty
        /// before the folder exists, sorted by name.
        /// </summary>
        public IEnumerable<DataQueryViewModel> GetDataQueries() 
            => (_dataSourcesFolderViewModel?.Children.Recursive().OfType<DataQueryViewModel>()
                ?? Array.Empty<DataQueryViewModel>())
            .OrderBy(o => o.Properties.Name);

        /// <summary>
        /// Union keeps the first sequence's order and appends only items it has not yet seen. The
        /// result is data objects in name order, then queries in name order. External-source
        /// objects are already part of GetDataObjects, so the last Union adds nothing new.
        /// </summary>
        public IEnumerable<IDataSourceViewModel> GetDataSources()
        {
            return GetDataObjects().Cast<IDataSourceViewModel>().Union(
                GetDataQueries()).Union(
                GetExternalSourceDataObjects());
        }

        /// <summary>
        /// Database and Azure connections share one folder, so this lookup and GetAzureConnections
        /// each pick their own type out of it.
        /// </summary>
        public IEnumerable<DatabaseConnectionViewModel> GetDatabaseConnections()
            => (_connectionsFolder?.Children.Recursive().OfType<DatabaseConnectionViewModel>()
                ?? Array.Empty<DatabaseConnectionViewModel>())
            .OrderBy(o => o.Properties.Name);

        public IEnumerable<AzureConnectionViewModel> GetAzureConnections()
            => (_connectionsFolder?.Children.Recursive().OfType<AzureConnectionViewModel>()
                ?? Array.Empty<AzureConnectionViewModel>())
            .OrderBy(o => o.Properties.Name);

        public IEnumerable<FileStorageViewModel> GetFileStorages()
            => (_fileStoragesFolder?.Children.Recursive().OfType<FileStorageViewModel>()
                ?? Array.Empty<FileStorageViewModel>())
            .OrderBy(o => o.Properties.Name);

        public IEnumerable<CustomTypeViewModel> GetCustomTypes() 
            => (_customTypesFolder?.Children.Recursive().OfType<CustomTypeViewModel>() 
                ?? Array.Empty<CustomTypeViewModel>())
            .OrderBy(o => o.Properties.Name);

        public IEnumerable<EnumTypeViewModel> GetEnums()
            => (_enumTypesFolder?.Children.Recursive().OfType<EnumTypeViewModel>() 
                ?? Array.Empty<EnumTypeViewModel>())
            .OrderBy(o => o.Properties.Name);

        /// <summary>
        /// In the server case the server contexts are returned sorted by model name. In the client
        /// case, client contexts come first, followed by server contexts whose model is not
        /// private, in folder order. That branch requires every item in the server folder to hold a
        /// ServerGlobalContext model, or the cast throws.
        /// </summary>
        public IEnumerable<IGlobalContextViewModel> GetGlobalContextViewModels(bool forClient = false)
        {
            // first add the server contexts - at this point
            var globalContexts = _serverContextsFolder?.Children.Recursive()
                                                      .OfType<IGlobalContextViewModel>()
                                 ?? Array.Empty<IGlobalContextViewModel>();

            // if client is asking - add the client contexts fields
            if (forClient)
                return (_clientContextsFolder?.Children.Recursive()
                                            .OfType<IGlobalContextViewModel>()
                                            ?? Array.Empty<IGlobalContextViewModel>())
                                            .Union(globalContexts.Where(
                                                   c => !((ServerGlobalContext)c.Model).IsPrivate));

            return globalContexts.OrderBy(o => o.Model.Name);
        }

        /// <summary>
        /// Reads straight from the model, so it works even before the tree folders have been
        /// created.
        /// </summary>
        public IEnumerable<IGlobalContext> GetGlobalContexts(bool forClient = false) => Model.GetGlobalContexts(forClient);

        /// <summary>
        /// Screens sit two levels down. Groups are found at any depth under the screen folder, but
        /// only screens that are direct children of a group are taken. The ?? branch applies only
        /// when the folder itself is null.
        /// </summary>
        public IEnumerable<ScreenViewModel> GetScreens() => _screenGroupsFolderViewModel?.Children
            .Recursive()
            .OfType<ScreenGroupViewModel>()
            .SelectMany(g => g.Children.OfType<ScreenViewModel>())
            .OrderBy(o => o.Properties.Name)
            ?? Enumerable.Empty<ScreenViewModel>();

        /// <summary>
        /// Same recursive, name-sorted lookup as the other folders, but for wizards.
        /// </summary>
        public IEnumerable<WizardViewModel> GetWizards() => 
            (_wizardsFolderViewModel?.Children.Recursive().OfType<WizardViewModel>()
            ?? Array.Empty<WizardViewModel>()).OrderBy(o => o.Properties.Name);

        public IEnumerable<ClientActionImplementationServiceViewModel> GetClientActionServices()
        {
            return (_clientActionServicesFolder?.Children.Recursive().OfType<ClientActionImplementationServiceViewModel>()
                    ?? Array.Empty<ClientActionImplementationServiceViewModel>()).OrderBy(
                o => o.Properties.Name);
        }

        public IEnumerable<ServerActionImplementationServiceViewModel> GetServerActionServices()
        {
            return (_serverActionServicesFolder?.Children.Recursive().OfType<ServerActionImplementationServiceViewModel>()
                    ?? Array.Empty<ServerActionImplementationServiceViewModel>()).OrderBy(o => o.Properties.Name);
        }

        /// <summary>
        /// Here OrderBy sits inside the null-conditional chain. The result is the same as sorting
        /// after the fallback, since an empty sequence needs no sorting.
        /// </summary>
        public IEnumerable<ValueFormattingViewModel> GetValueFormats()
        {
            return (_formatsFolder?.Children.Recursive().OfType<ValueFormattingViewModel>().OrderBy(o => o.Properties.Name)
                    ?? Enumerable.Empty<ValueFormattingViewModel>());
        }

        public IEnumerable<ControlViewModel> GetControls()
        {
            return (_controlsFolder?.Children.Recursive().OfType<ControlViewModel>().OrderBy(o => o.Properties.Name)
                    ?? Enumerable.Empty<ControlViewModel>());
        }

        public IEnumerable<NotifierViewModel> GetNotifiers()
            => _notifiersFolder?.Children.Recursive().OfType<NotifierViewModel>().OrderBy(o => o.Properties.Name)
               ?? Enumerable.Empty<NotifierViewModel>();

        /// <summary>
        /// Cached on first call and cleared by both apply paths, so a replaced model's groups are
        /// rebuilt on the next request.
        /// </summary>
        private List<DomainEntityGroupViewModel> _domainEntityGroups;
        public IEnumerable<DomainEntityGroupViewModel> GetDomainEntityGroups()
        {
            // Each group is cast to the Data.Domain entity-group type, so every entry in
            // Model.DomainEntityGroups.Groups must be of that type.
            return _domainEntityGroups ?? (_domainEntityGroups = (
                from g in Model.DomainEntityGroups.Groups
                select new DomainEntityGroupViewModel((SolveLix.CodeCruiser.Data.Domain.DomainEntityGroup)g)).OrderBy(o => o.Properties.Name).ToList());
        }

        private List<DomainFieldGroupViewModel> _domainFieldGroups;
        public IEnumerable<DomainFieldGroupViewModel> GetDomainFieldGroups()
        {
            // Same caching as entity groups. Every entry in Model.DomainFieldGroups.Groups must be
            // a Data.Domain field group.
            return _domainFieldGroups ?? (_domainFieldGroups = (
                from g in Model.DomainFieldGroups.Groups
                select new DomainFieldGroupViewModel((SolveLix.CodeCruiser.Data.Domain.DomainFieldGroup)g)).OrderBy(o => o.Properties.Name).ToList());
        }

        /// <summary>
        /// This is an iterator, so the model repair runs on the first MoveNext. Each folder field
        /// is assigned only when enumeration reaches it. FolderOrderIndex orders top-level folders,
        /// and inside an aggregate the numbering restarts at 0. For example, Programmability holds
        /// client actions 0, server actions 1, client contexts 2 and server contexts 3.
        /// </summary>
        protected override IEnumerable<TypeFolderViewModel> GetTypeFolders()
        {
            EnsureTreeFolderModelRepaired();

            yield return _dataObjectsFolderViewModel = new TypeFolderViewModel(
                "9b7d68fd25ed4f4a8b739ebb9312b8fc",
                typeof(Resources), "EntityFolder", false, typeof(DataObjectViewModel)) {FolderOrderIndex = 0};

            yield return _dataSourcesFolderViewModel = new TypeFolderViewModel(
                "7536c1ff045f4be897f070f25115af07",
                typeof(Resources), "DataSourceFolder", false, typeof(DataQueryViewModel)) {FolderOrderIndex = 1};

            yield return _externalSourceDataObjectsFolderViewModel = new TypeFolderViewModel(
                "590e10ee0b5e420f9f4e260820c79377",
                typeof(Resources), "ExternalSourceEntityFolder", false, typeof(ExternalSourceDataObjectViewModel)) { FolderOrderIndex = 2 };

            yield return _screenGroupsFolderViewModel = new TypeFolderViewModel(
                "7e1c2513fb8f4ab4b63349e6d172d9c7",
                typeof(Resources), "ScreenFolder", true, typeof(ScreenGroupViewModel)) {FolderOrderIndex = 5 };

            yield return _wizardsFolderViewModel = new TypeFolderViewModel(
                "46815828aa91451aabfefef2e137eac7",
                typeof(Resources), "WizardFolder", false, typeof(WizardViewModel)) {FolderOrderIndex = 10};

            // Built without yield: it becomes a child of the Programmability aggregate yielded
            // below.
            _clientActionServicesFolder = new TypeFolderViewModel(
                "48da1c7b194b4847af3abd3ca7268c39",
                typeof(Resources), "ClientActionServicesFolder", false,
                typeof(ClientActionImplementationServiceViewModel))
            {
                FolderOrderIndex = 0
            };

            _serverActionServicesFolder = new TypeFolderViewModel(
                "62a113a4b938469d9115163985330674",
                typeof(Resources), "ServerActionServicesFolder", false,
                typeof(ServerActionImplementationServiceViewModel))
            {
                FolderOrderIndex = 1
            };

            _clientContextsFolder = new TypeFolderViewModel(
                "f4b1f3371d7e410d96310679b297dc57",
                typeof(Resources), "ClientContextsFolder", false, typeof(ClientGlobalContextViewModel)) { FolderOrderIndex = 2 };

            _serverContextsFolder = new TypeFolderViewModel(
                "a48c040885904dee805b6b9695569b8b",
                typeof(Resources), "ServerContextsFolder", false, typeof(ServerGlobalContextViewModel)) {FolderOrderIndex = 3};

            // The four folders created just above become this aggregate's children, and only the
            // aggregate appears at the module level.
            yield return new AggregateTypeFolderViewModel("d44805d4eced4c7eb5a060b527d25f53", typeof(Resources),
                        "ProgrammabilityFolder", _clientActionServicesFolder,
                        _serverActionServicesFolder,
                        _clientContextsFolder, _serverContextsFolder) { FolderOrderIndex = 4};

            // Like the programmability folders, the enum and custom type folders reach the tree
            // only through the Types aggregate yielded next.
            _enumTypesFolder = new TypeFolderViewModel("5221858547264a568d8e05510c1e5715", typeof(Resources),
                "EnumTypesFolder", false, typeof(EnumTypeViewModel)){FolderOrderIndex = 0};

            _customTypesFolder = new TypeFolderViewModel(
                "214c10b47ad54587982742f51c674368",
                typeof(Resources), "CustomTypesFolder", false, typeof(CustomTypeViewModel)) {FolderOrderIndex = 1};

            yield return new AggregateTypeFolderViewModel("002307d801c747f38b343d870258ef55", typeof(Resources),
                    "TypesFolder", _enumTypesFolder, _customTypesFolder) { FolderOrderIndex = 5};

            // Two accepted view model types are passed, so one folder hosts both database and
            // Azure connections.
            yield return _connectionsFolder = new TypeFolderViewModel(
                "e4c48288c8ae40e9b45cad2fa5b84b96",
                typeof(Resources), "ConnectionsFolder", false, typeof(DatabaseConnectionViewModel), typeof(AzureConnectionViewModel)) {FolderOrderIndex = 6};

            yield return _fileStoragesFolder = new TypeFolderViewModel(
                "9e7021abfed94903ab63b239d620fd06",
                typeof(Resources), "FileStoragesFolder", false, typeof(FileStorageViewModel)) {FolderOrderIndex = 7};

            yield return _notifiersFolder = new TypeFolderViewModel(
                "ae8eb72a7a99475793d836b84a9ada6a",
                typeof(Resources), "NotifiersFolder", false, typeof(NotifierViewModel)) {FolderOrderIndex = 8};

            yield return _formatsFolder = new TypeFolderViewModel(
                "891cb3fb2a964249ae3241799608b87a",
                typeof(Resources), "FormatsFolder", false, typeof(ValueFormattingViewModel)) {FolderOrderIndex = 9};

            // The display name comes from the ControlTypePluralName resource key rather than a
            // …Folder key.
            yield return _controlsFolder = new TypeFolderViewModel(
                "c3f0a6d2b5e84f1c9a7d4e6b8f2c1a05",
                typeof(Resources), "ControlTypePluralName", false, typeof(ControlViewModel)) {FolderOrderIndex = 11};
        }

        /// <summary>
        /// Guards the one-time model repair for this instance. ApplyModule clears it;
        /// ApplyModuleLightweight leaves it set and repairs the new model directly.
        /// </summary>
        private bool _treeFolderModelRepaired;

        /// <summary>
        /// Repair runs first so the base tree reads folders from a repaired model.
        /// </summary>
        protected override IEnumerable<ITreeItemModel> GetModelChildren()
        {
            EnsureTreeFolderModelRepaired();

            // Union removes repeated references across the lists. The single GlobalPermissions
            // item is included so the lazy GlobalPermissions lookup finds its view model. The two
            // empty sequences add nothing, so no workflow or agent model comes from here.
            var childModels = Model.DataObjects.Cast<ITreeItemModel>()
                .Union(Model.ExternalSourceDataObjects)
                .Union(new[] { Model.GlobalPermissions })
                .Union(Model.DataQueries)
                .Union(Model.ScreenGroups)
                .Union(Model.Wizards)
                .Union(Enumerable.Empty<SolveLix.CodeCruiser.Data.Workflows.WorkflowDefinition>())
                .Union(Enumerable.Empty<SolveLix.CodeCruiser.Data.Agents.AgentDefinition>())
                .Union(Model.ClientActionServices)
                .Union(Model.ServerActionServices)
                .Union(Model.ClientContexts)
                .Union(Model.ServerContexts)
                .Union(Model.DatabaseConnections)
                .Union(Model.AzureConnections)
                .Union(Model.FileStorages)
                .Union(Model.Enums)
                .Union(Model.CustomTypes)
                .Union(Model.Notifiers)
                .Union(Model.Formats);

            // Nulls, hidden system items (unless editing them) and workflow or agent definitions
            // are removed before the tree sees them.
            return FilterForTreeDisplay(childModels);
        }

        /// <summary>
        /// Order matters. The model is repaired, then Children is read and discarded so the base
        /// builds the tree and runs GetTypeFolders, filling the folder fields. Only then can
        /// misplaced folders be hoisted and each typed folder be rebuilt. Without the Children
        /// read, the folder fields could still be null and the resync would skip them.
        /// </summary>
        internal void EnsureModuleTreeLayout()
        {
            EnsureTreeFolderModelRepaired();
            _ = Children;
            RemoveMisplacedMirrorFolders(this);
            ResyncModuleTypeFolders(Model);
        }

        private void EnsureTreeFolderModelRepaired()
        {
            if (_treeFolderModelRepaired)
                return;

            // The flag is set before the repair call, so a repeat call made while the repair is
            // still running returns at once.
            _treeFolderModelRepaired = true;
            ModuleTreeFolderRepair.RepairSectionMirrorFolders(Model);
        }

        private IEnumerable<ITreeItemModel> FilterForTreeDisplay(IEnumerable<ITreeItemModel> models)
        {
            // The predicates are lazy, but EditSystemObjects is read once, here, when the method
            // is called.
            var filtered = models.Where(m => m != null);

            if (!EditSystemObjects)
                filtered = filtered.Where(m => !m.IsSystemHidden);

            // Workflow and agent definitions are not shown in the module tree.
            filtered = filtered.Where(m =>
                m is not SolveLix.CodeCruiser.Data.Workflows.WorkflowDefinition &&
                m is not SolveLix.CodeCruiser.Data.Agents.AgentDefinition);

            return filtered;
        }

        /// <summary>
        /// Maps a model type to the model list that stores new items of that type. The match is
        /// exact type equality, so a subclass falls through to the base implementation.
        /// GlobalPermissions yields null because it exists only as a tree item.
        /// </summary>
        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            if (typeof(DataQuery) == itemModelType)
                return Model.DataQueries;
            if (typeof(DataObject) == itemModelType)
                return Model.DataObjects;
            if (typeof(ExternalSourceDataObject) == itemModelType)
                return Model.ExternalSourceDataObjects;
            if (typeof(ScreenGroup) == itemModelType)
                return Model.ScreenGroups;
            if (typeof(Wizard) == itemModelType)
                return Model.Wizards;
            if (typeof(SolveLix.CodeCruiser.Data.Workflows.WorkflowDefinition) == itemModelType)
                return Model.Workflows;
            if (typeof(SolveLix.CodeCruiser.Data.Agents.AgentDefinition) == itemModelType)
                return Model.Agents;
            if (typeof(SolveLix.CodeCruiser.Data.Actions.Implementations.ClientActionImplementationService) ==
                itemModelType)
                return Model.ClientActionServices;
            if (typeof(SolveLix.CodeCruiser.Data.Actions.Implementations.ServerActionImplementationService) ==
                itemModelType)
                return Model.ServerActionServices;
            if (typeof(ClientGlobalContext) == itemModelType)
                return Model.ClientContexts;
            if (typeof(ServerGlobalContext) == itemModelType)
                return Model.ServerContexts;
            if (typeof(DatabaseConnection) == itemModelType)
                return Model.DatabaseConnections;
            if (typeof(AzureConnection) == itemModelType)
                return Model.AzureConnections;
            if (typeof(FileStorage) == itemModelType)
                return Model.FileStorages;
            if (typeof(EnumType) == itemModelType)
                return Model.Enums;
            if (typeof(CustomType) == itemModelType)
                return Model.CustomTypes;
            if (typeof(Notifier) == itemModelType)
                return Model.Notifiers;
            if (typeof(GlobalPermissions) == itemModelType)
                return null; // Only available in the tree
            if (typeof(ValueFormatting) == itemModelType)
                return Model.Formats;
            if (typeof(Control) == itemModelType)
                return Model.Controls;

            return base.GetChildrenContainer(itemModelType);
        }

        /// <summary>
        /// Only data objects need preparation; every other model is allowed through at once. For
        /// example, if the removed Order has relations to Customer (parent) and OrderLine (child),
        /// both relations are stripped, and the Customer and OrderLine view models are refreshed.
        /// The method returns true in every case.
        /// </summary>
        protected override bool BeforeRemoveChildModel(ITreeItemModel model)
        {
            if (model is not IDataObject dataObject)
                return true;

            // Materialized with ToArray before RemoveRelations changes the entities' relation
            // lists, so the query is not re-evaluated against collections that are being changed.
            var relationsToRemove = Model.GetAllRelations()
                .Where(o => o.ChildEntity == dataObject || o.ParentEntity == dataObject).ToArray();

            // Takes the entity on the other end of each relation. Distinct means an entity linked
            // by two relations is refreshed only once.
            var changedDataObjects = relationsToRemove
                .Select(r => r.ChildEntity == dataObject ? r.ParentEntity : r.ChildEntity)
                .Distinct()
                .ToArray();

            // Looked up through GetDataObjects, so external-source entities on the other end are
            // refreshed as well.
            var changedViewModels = GetDataObjects().Where(vm => changedDataObjects.Contains(vm.Model)).ToArray();

            foreach (var relation in relationsToRemove)
                RemoveRelations(relation);

            foreach (var changedDataObject in changedViewModels)
                changedDataObject.RefreshContent();

            return true;
        }

        /// <summary>
        /// Both navigation properties are removed from both ends, since either entity may hold
        /// either one. The relation itself is removed only from an entity that still lists it.
        /// </summary>
        private static void RemoveRelations(IRelation relation)
        {
            var parentEntity = relation.ParentEntity;
            parentEntity.RemoveProperty(relation.NavigationToChildProperty);
            parentEntity.RemoveProperty(relation.NavigationToParentProperty);
            if (parentEntity.Relations.Contains(relation))
                parentEntity.RemoveRelation(relation);

            var childEntity = relation.ChildEntity;
            childEntity.RemoveProperty(relation.NavigationToChildProperty);
            childEntity.RemoveProperty(relation.NavigationToParentProperty);
            if (childEntity.Relations.Contains(relation))
                childEntity.RemoveRelation(relation);
        }

        public override bool IncludeToFullName => false;
        public override string TypeName => Resources.ModuleTypeName;
        public override string TypePluralName => Resources.ModuleTypePluralName;

        /// <summary>
        /// Static and shared by every module: the two separators offered are the period and the
        /// comma.
        /// </summary>
        public static IEnumerable<string> DecimalSeparators { get; } = new[] { ".", "," };

        /// <summary>
        /// Full replacement. The repair flag is reset and the new model is repaired before
        /// ReplaceTreeModel, so the tree is built from repaired folders. The domain group caches
        /// are cleared, then misplaced folders are hoisted and every typed folder's view models are
        /// recreated. Screen blocks and CRUD actions are repaired in the model last.
        /// </summary>
        internal void ApplyModule(Module module)
        {
            _treeFolderModelRepaired = false;
            ModuleTreeFolderRepair.RepairSectionMirrorFolders(module);
            ReplaceTreeModel(module);
            _domainEntityGroups = null;
            _domainFieldGroups = null;
            RemoveMisplacedMirrorFolders(this);
            ResyncModuleTypeFolders(module);
            ScreenBlockDataSourceAuthoring.RepairModuleScreenBlocks(module);
            ScreenCrudActionAuthoring.RepairModuleScreens(module);
        }

        /// <summary>
        /// Replaces the module model and refreshes the tree children in place.
        /// </summary>
        internal void ApplyModuleLightweight(Module module)
        {
            // Unlike ApplyModule, this path also merges user-management screen groups before
            // swapping the model in.
            ModuleTreeFolderRepair.RepairSectionMirrorFolders(module);
            ScreenGroupDeduplicator.MergeUserManagementGroups(module);
            ReplaceTreeModel(module);
            _domainEntityGroups = null;
            _domainFieldGroups = null;
            RemoveMisplacedMirrorFolders(this);
            // Syncs existing folder children with the new models instead of recreating them.
            ResyncModuleTypeFoldersLightweight(module);
            ScreenBlockDataSourceAuthoring.RepairModuleScreenBlocks(module);
            ScreenCrudActionAuthoring.RepairModuleScreens(module);
            // The model repairs above can change block fields, so field lists under every screen
            // are refreshed here.
            RefreshModuleScreenBlockViewModels();
            // Runs a second time, after syncing and refreshing, to hoist any mirror folder present
            // in the tree at that point.
            RemoveMisplacedMirrorFolders(this);
        }

        /// <summary>
        /// Same folder list as ResyncModuleTypeFolders, but each folder is synced in place.
        /// Connections are concatenated because both kinds share one folder.
        /// </summary>
        private void ResyncModuleTypeFoldersLightweight(Module module)
        {
            SyncTypeFolderLightweight(_dataObjectsFolderViewModel, module.DataObjects);
            SyncTypeFolderLightweight(_externalSourceDataObjectsFolderViewModel, module.ExternalSourceDataObjects);
            SyncTypeFolderLightweight(_dataSourcesFolderViewModel, module.DataQueries);
            SyncTypeFolderLightweight(_wizardsFolderViewModel, module.Wizards);
            SyncTypeFolderLightweight(_workflowsFolderViewModel, module.Workflows);
            SyncTypeFolderLightweight(_agentsFolderViewModel, module.Agents);
            SyncScreenGroups(_screenGroupsFolderViewModel, module.ScreenGroups);
            SyncTypeFolderLightweight(_clientActionServicesFolder, module.ClientActionServices);
            SyncTypeFolderLightweight(_serverActionServicesFolder, module.ServerActionServices);
            SyncTypeFolderLightweight(_clientContextsFolder, module.ClientContexts);
            SyncTypeFolderLightweight(_serverContextsFolder, module.ServerContexts);
            SyncTypeFolderLightweight(_connectionsFolder,
                module.DatabaseConnections.Cast<ITreeItemModel>().Concat(module.AzureConnections));
            SyncTypeFolderLightweight(_fileStoragesFolder, module.FileStorages);
            SyncTypeFolderLightweight(_enumTypesFolder, module.Enums);
            SyncTypeFolderLightweight(_customTypesFolder, module.CustomTypes);
            SyncTypeFolderLightweight(_notifiersFolder, module.Notifiers);
            SyncTypeFolderLightweight(_formatsFolder, module.Formats);
            if (AdvancedMode)
                SyncTypeFolderLightweight(_controlsFolder, module.Controls);
        }

        /// <summary>
        /// A null folder is skipped. Models are filtered, then sorted case-insensitively by name,
        /// so "beta" and "Alpha" arrive as Alpha, beta.
        /// </summary>
        private void SyncTypeFolderLightweight(TypeFolderViewModel folder, IEnumerable<ITreeItemModel> models)
        {
            if (folder == null)
                return;

            folder.SyncChildrenWithModels(
                FilterForTreeDisplay(models)
                    .OrderBy(model => model.Name, StringComparer.OrdinalIgnoreCase));

            (folder as BaseTreeViewModel)?.RenewVisibleChildren();
        }

        /// <summary>
        /// Full rebuild: each typed folder's view model children are discarded and recreated from
        /// the model. The final pass hoists any mirror folders the rebuilt tree contains.
        /// </summary>
        private void ResyncModuleTypeFolders(Module module)
        {
            ResyncTypeFolderViewModels(this, _dataObjectsFolderViewModel, module.DataObjects);
            ResyncTypeFolderViewModels(this, _externalSourceDataObjectsFolderViewModel, module.ExternalSourceDataObjects);
            ResyncTypeFolderViewModels(this, _dataSourcesFolderViewModel, module.DataQueries);
            ResyncTypeFolderViewModels(this, _wizardsFolderViewModel, module.Wizards);
            ResyncTypeFolderViewModels(this, _workflowsFolderViewModel, module.Workflows);
            ResyncTypeFolderViewModels(this, _agentsFolderViewModel, module.Agents);
            SyncScreenGroups(_screenGroupsFolderViewModel, module.ScreenGroups);
            ResyncTypeFolderViewModels(this, _clientActionServicesFolder, module.ClientActionServices);
            ResyncTypeFolderViewModels(this, _serverActionServicesFolder, module.ServerActionServices);
            ResyncTypeFolderViewModels(this, _clientContextsFolder, module.ClientContexts);
            ResyncTypeFolderViewModels(this, _serverContextsFolder, module.ServerContexts);
            ResyncTypeFolderViewModels(this, _connectionsFolder,
                module.DatabaseConnections.Cast<ITreeItemModel>().Concat(module.AzureConnections));
            ResyncTypeFolderViewModels(this, _fileStoragesFolder, module.FileStorages);
            ResyncTypeFolderViewModels(this, _enumTypesFolder, module.Enums);
            ResyncTypeFolderViewModels(this, _customTypesFolder, module.CustomTypes);
            ResyncTypeFolderViewModels(this, _notifiersFolder, module.Notifiers);
            ResyncTypeFolderViewModels(this, _formatsFolder, module.Formats);
            if (AdvancedMode)
                ResyncTypeFolderViewModels(this, _controlsFolder, module.Controls);

            RemoveMisplacedMirrorFolders(this);
        }

        private static void ResyncTypeFolderViewModels(
            ModuleViewModel moduleVm,
            TypeFolderViewModel folder,
            IEnumerable<ITreeItemModel> models)
        {
            // A folder that is not a BaseTreeViewModel, including a null one, is left alone.
            if (folder is not BaseTreeViewModel treeFolder)
                return;

            // Drops view model nodes only; the model lists passed in are not touched.
            ClearViewModelChildrenOnly(treeFolder);

            // Uses the module's display filter and a case-insensitive name sort, then asks the
            // root factory to create a view model for each model with treeFolder as parent.
            foreach (var model in moduleVm
                         .FilterForTreeDisplay(models)
                         .OrderBy(m => m.Name, StringComparer.OrdinalIgnoreCase))
                treeFolder.Root.Factory.CreateViewModel(model, treeFolder);
        }

        /// <summary>
        /// Walks the tree depth-first. Children are snapshotted with ToArray because hoisting
        /// removes entries during the loop. Children moved up by a hoist are added to node after
        /// the snapshot, so they are not visited in the same pass.
        /// </summary>
        private void RemoveMisplacedMirrorFolders(BaseTreeViewModel node)
        {
            var atModuleRoot = node is ModuleViewModel;
            foreach (var child in node.Children.ToArray())
            {
                // Typed folders are excluded; only plain folders can be treated as misplaced
                // mirrors.
                if (child is FolderViewModel folder && child is not TypeFolderViewModel &&
                    IsMisplacedMirrorFolderName(folder.Properties.Name, atModuleRoot))
                {
                    HoistMisplacedMirrorFolder(folder);
                    node.Children.Remove(child);
                    continue;
                }

                if (child is BaseTreeViewModel child1)
                    RemoveMisplacedMirrorFolders(child1);
            }
        }

        /// <summary>
        /// A folder without a parent is left unchanged. Otherwise its path is removed from the
        /// owning module's folder list, and each tree child is moved to the folder's parent and
        /// given a fresh relative path. Children that are not tree view models are removed without
        /// being moved. The caller removes the emptied folder itself.
        /// </summary>
        private static void HoistMisplacedMirrorFolder(FolderViewModel folder)
        {
            var parent = folder.Parent;
            if (parent == null)
                return;

            folder.GetParent<ModuleViewModel>()?.Model.Folders.Remove(folder.GetTreePath());
            foreach (var child in folder.Children.ToArray())
            {
                folder.Children.Remove(child);
                if (child is not BaseTreeViewModel childTree)
                    continue;

                childTree.Parent = parent;
                parent.Children.Add(childTree);
                childTree.RefreshRelativePath();
            }
        }

        /// <summary>
        /// Blank names never count. "System", in any case, is misplaced only directly under the
        /// module and is accepted in any deeper folder. Every other name is judged by the repair
        /// helper's section-mirror rule.
        /// </summary>
        private static bool IsMisplacedMirrorFolderName(string folderName, bool atModuleRoot)
        {
            if (string.IsNullOrWhiteSpace(folderName))
                return false;

            if (string.Equals(folderName, "System", StringComparison.OrdinalIgnoreCase))
                return atModuleRoot;

            return IsSectionMirrorFolderName(folderName);
        }

        private static bool IsSectionMirrorFolderName(string folderName) =>
            ModuleTreeFolderRepair.IsSectionMirrorFolderName(folderName);

        /// <summary>
        /// Clears depth-first, so each subtree is emptied before its root is detached from node.
        /// </summary>
        private static void ClearViewModelChildrenOnly(BaseTreeViewModel node)
        {
            foreach (var child in node.Children.ToArray())
            {
                if (child is BaseTreeViewModel child1)
                    ClearViewModelChildrenOnly(child1);

                node.Children.Remove(child);
            }
        }

        /// <summary>
        /// A typed folder is rebuilt through its owning module, found by walking up the parents, so
        /// the module's display filter applies. If no module is found, nothing changes. Any other
        /// folder syncs directly with the unfiltered models.
        /// </summary>
        private static void SyncTypeFolder(BaseTreeViewModel folder, IEnumerable<ITreeItemModel> models)
        {
            if (folder is TypeFolderViewModel typeFolder)
            {
                BaseTreeViewModel current = typeFolder;
                while (current != null && current is not ModuleViewModel)
                    current = current.Parent;

                if (current is ModuleViewModel module)
                    ResyncTypeFolderViewModels(module, typeFolder, models);

                return;
            }

            folder?.SyncChildrenWithModels(models);
        }

        /// <summary>
        /// Groups are synced unfiltered and in model order. Each direct group view model is then
        /// matched to a model group by case-insensitive name, so "Admin" matches "admin", and its
        /// screens are synced. A group view model with no matching model group keeps its current
        /// screens.
        /// </summary>
        private static void SyncScreenGroups(TypeFolderViewModel folder, IEnumerable<ScreenGroup> groups)
        {
            if (folder == null)
                return;

            folder.SyncChildrenWithModels(groups.Cast<ITreeItemModel>());

            foreach (var groupVm in folder.Children.OfType<ScreenGroupViewModel>())
            {
                var group = groups.FirstOrDefault(g =>
                    string.Equals(g.Name, groupVm.Model.Name, StringComparison.OrdinalIgnoreCase));
                if (group != null)
                    groupVm.SyncChildrenWithModels(group.Screens.Cast<ITreeItemModel>());
            }
        }

        /// <summary>
        /// Covers only direct group children of the screen folder and their direct screens. Inside
        /// each screen, blocks with fields are found at any depth.
        /// </summary>
        private void RefreshModuleScreenBlockViewModels()
        {
            if (_screenGroupsFolderViewModel == null)
                return;

            var screenViewModels = _screenGroupsFolderViewModel.Children
                .OfType<ScreenGroupViewModel>()
                .SelectMany(group => group.Children.OfType<ScreenViewModel>());

            foreach (var screenViewModel in screenViewModels)
            {
                foreach (var blockViewModel in screenViewModel.FindChildren<IScreenBlockWithFieldsViewModel>(
                             recursive: true))
                    blockViewModel.RefreshFields();
            }
        }
    }
}
