/*
 * Supplies a tree item's property object with lookups scoped to its enclosing solution and module:
 * sorted lists of connections, file storages, data objects, queries, wizards, data sources,
 * formats, controls and notifiers, plus resolve methods that turn a TreeItemKey back into the
 * matching model. Solution and Module are found again through ViewModel's parent chain on every
 * access, so each list and lookup reflects the current tree rather than a cached snapshot. Most
 * members carry Browsable(false), so a property grid that honours BrowsableAttribute does not show
 * them. The data-type dependency overloads turn a Guid, a handle or a nullable of either into a
 * descriptor, and then share one extractor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Controls;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Notifiers;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.FileStorages;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Formatting;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Notifiers;
using System.Windows.Input;


namespace SolveLix.CodeCruiser.ViewModels.Common.Security
{
    /// <summary>
    /// Generic base for property objects whose model is a class implementing ITreeItemModel and
    /// whose view model implements ITreeItemViewModel. Every lookup here starts from the inherited
    /// ViewModel.
    /// </summary>
    public abstract class BaseProperties<T, TViewModel> : ModelProperties<T, TViewModel>
        where T : class, ITreeItemModel
        where TViewModel : ITreeItemViewModel
    {
        /// <summary>
        /// Looked up on each access. Only EditSystemObjects applies a null check to it; the other
        /// members dereference it directly.
        /// </summary>
        [Browsable(false)]
        protected SolutionMapViewModel Solution => ViewModel.GetParent<SolutionMapViewModel>();

        /// <summary>
        /// Virtual, so a derived class can change how the owning module is found; every
        /// module-scoped list and resolver goes through this property.
        /// </summary>
        [Browsable(false)]
        protected virtual ModuleViewModel Module => ViewModel.GetParent<ModuleViewModel>();

        /// <summary>
        /// Falls back to false when the view model has no SolutionMapViewModel ancestor.
        /// </summary>
        [Browsable(false)]
        public bool EditSystemObjects => Solution?.EditSystemObjects ?? false;

        [Browsable(false)]
        public ITreeModelMaintanceService MaintainceService => Solution.MaintainceService;

        [Browsable(false)]
        public IDataTypeCollectionsManager TypesCollectionManager => Solution.DataTypeCollectionsManager;

        /// <summary>
        /// Sealed, so no subclass can change it; the type manager always comes from the current
        /// module's model.
        /// </summary>
        [Browsable(false)]
        public override sealed IDataTypeManager TypesManager => Module.Model.TypesManager;

        [Browsable(false)]
        public IGlobalExpressionLinksManager LinksManager => Module.Model.LinksManager;

        [Browsable(false)]
        public virtual IEnumerable<ResImagePackLink> Images
        {
            get
            {
                // The default pack is always yielded first, before any pack from the solution's
                // resource manager.
                yield return ResImagePackLink.Default;

                // The iterator runs lazily, so this parent lookup happens only when a caller
                // enumerates the sequence.
                var solutionModel = ViewModel.GetParent<SolutionMapViewModel>();

                foreach (var image in solutionModel.Solution.ResourceManager.Images.GetImagePacks())
                {
                    yield return image;
                }
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when the type manager has no descriptor for the
        /// handle.
        /// </summary>
        public string ResolveDataTypeDisplayName(DataTypeHandle dataType)
        {
            var typeDescriptor = TypesManager.GetDataTypeDescriptor(dataType);

            if (typeDescriptor == null)
            {
                return string.Empty;
            }

            return typeDescriptor.DisplayName;
        }

        [Browsable(false)]
        public virtual IEnumerable<DatabaseConnectionViewModel> DatabaseConnections => Module.GetDatabaseConnections().OrderBy(c => c.DisplayName);

        /// <summary>
        /// Searches the module model's connections rather than the view models, and returns null
        /// when no TreeKey matches.
        /// </summary>
        public IDatabaseConnection ResolveDatabaseConnection(TreeItemKey key)
        {
            return Module.Model.DatabaseConnections.FirstOrDefault(c => c.TreeKey == key);
        }

        [Browsable(false)]
        public virtual IEnumerable<AzureConnectionViewModel> AzureConnections => Module.GetAzureConnections().OrderBy(c => c.DisplayName);

        public IAzureConnection ResolveAzureConnection(TreeItemKey key)
        {
            return Module.Model.AzureConnections.FirstOrDefault(c => c.TreeKey == key);
        }

        /// <summary>
        /// The default storage comes first, and Union drops any duplicates under default equality,
        /// so the default appears once even if the module also lists it.
        /// </summary>
        [Browsable(false)]
        public virtual IEnumerable<FileStorageViewModel> FileStorages => FileStorageViewModel.DefaultFileStorage.Yield(true).Union(FileStoragesWithoutDefault);

        [Browsable(false)]
        public virtual IEnumerable<FileStorageViewModel> FileStoragesWithoutDefault => Module.GetFileStorages().OrderBy(c => c.DisplayName);

        /// <summary>
        /// Maps a storage to its key. For example, a null storage gives the default storage's key,
        /// unless withoutDefault is true, in which case it gives null; a non-null storage gives its
        /// own TreeKey.
        /// </summary>
        protected TreeItemKey GetFileStorageKey(IFileStorage fileStorage, bool withoutDefault = false)
        {
            return fileStorage == null ? withoutDefault ? null : FileStorageViewModel.DefaultFileStorage.TreeKey : fileStorage.TreeKey;
        }

        /// <summary>
        /// Inverse of GetFileStorageKey: the default key resolves to null. A null storage therefore
        /// round-trips to the default key and back to null. Any other key is looked up in the
        /// module model, and an unknown key also yields null.
        /// </summary>
        protected IFileStorage ResolveFileStorage(TreeItemKey key)
        {
            return key != FileStorageViewModel.DefaultFileStorage.TreeKey ? Module.Model.FileStorages.FirstOrDefault(fs => fs.TreeKey == key) : null;
        }

        [Browsable(false)]
        public IEnumerable<ITreeItemViewModel> DataObjects => Module.GetDataObjects().OrderBy(c => c.DisplayName);

        protected DataObject ResolveDataObject(TreeItemKey key)
        {
            // Goes through the module's data object view models and compares the TreeKey on each
            // underlying model.
            return Module.GetDataObjects().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
        }

        /// <summary>
        /// Data sources and custom types are merged into one sequence of IWizardModel, with
        /// duplicates removed by Union, and then sorted by display name.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<IWizardModel> WizardModels => Module.GetDataSources().Cast<IWizardModel>().Union(Module.GetCustomTypes()).OrderBy(c => c.DisplayName);

        protected ITreeItemTypeDefinition ResolveWizardModel(TreeItemKey key)
        {
            // Data sources are searched first; custom types are tried only when no data source has
            // the key, so a data source wins if both share a key.
            return (ITreeItemTypeDefinition)Module.GetDataSources().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key) ?? (ITreeItemTypeDefinition)Module.GetCustomTypes().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
        }

        [Browsable(false)]
        public IEnumerable<ITreeItemViewModel> DataQueries => Module.GetDataQueries().OrderBy(c => c.DisplayName);

        protected DataQuery ResolveDataQuery(TreeItemKey key)
        {
            return Module.GetDataQueries().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
        }

        [Browsable(false)]
        public IEnumerable<ITreeItemViewModel> Wizards => Module.GetWizards().OrderBy(c => c.DisplayName);

        public Wizard ResolveWizard(TreeItemKey key)
        {
            return Module.GetWizards().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
        }

        /// <summary>
        /// Unlike most lists here, this one is returned in module order, without sorting.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<ITreeItemViewModel> DataSources => Module.GetDataSources();

        public IDataSource ResolveDataSource(TreeItemKey key)
        {
            return Module.GetDataSources().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
        }

        public IDataSourceViewModel ResolveDataSourceViewModel(TreeItemKey key)
        {
            // Returns the view model itself rather than its Model, for callers that need
            // view-model state.
            return Module.GetDataSources().FirstOrDefault(m => m.TreeKey == key);
        }

        [Browsable(false)]
        public IEnumerable<ITreeItemViewModel> ValueFormats => Module.GetValueFormats();

        protected ValueFormatting ResolveValueFormat(TreeItemKey key)
        {
            // A null key returns null at once, without enumerating the formats.
            return key == null ? null : Module.GetValueFormats().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
        }

        public IEnumerable<IGlobalContext> GetGlobalContexts(bool forClient = false)
        {
            return Module.GetGlobalContexts(forClient);
        }

        [Browsable(false)]
        public IEnumerable<ITreeItemViewModel> Controls => Module.GetControls();

        protected Control ResolveControl(TreeItemKey key)
        {
            return key == null ? null : Module.GetControls().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
        }

        /// <summary>
        /// Only notifiers whose model type is Email are listed.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<NotifierViewModel> EmailNotifiers => Module.GetNotifiers().Where(n => n.Model.Type == NotifierType.Email);

        /// <summary>
        /// Searches the module model's whole notifier list, with no filter by notifier type.
        /// </summary>
        protected INotifier ResolveEmailNotifier(TreeItemKey key)
        {
            return Module.Model.Notifiers.FirstOrDefault(n => n.TreeKey == key);
        }

        public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(Guid? dataType)
        {
            // A null Guid gives a null descriptor, so the shared overload yields an empty
            // sequence.
            var dataTypeDescriptor = dataType == null ? null : TypesManager.GetDataTypeDescriptor(dataType.Value, false, false);

            return DataTypeDependenciesExtractor(dataTypeDescriptor);
        }

        public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(Guid dataType)
        {
            var dataTypeDescriptor = TypesManager.GetDataTypeDescriptor(dataType, false, false);

            return DataTypeDependenciesExtractor(dataTypeDescriptor);
        }

        public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(DataTypeHandle? dataType)
        {
            var dataTypeDescriptor = dataType == null ? null : TypesManager.GetDataTypeDescriptor(dataType.Value);

            return DataTypeDependenciesExtractor(dataTypeDescriptor);
        }

        public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(DataTypeHandle dataType)
        {
            var dataTypeDescriptor = TypesManager.GetDataTypeDescriptor(dataType);

            return DataTypeDependenciesExtractor(dataTypeDescriptor);
        }

        /// <summary>
        /// Yields at most one key: the tree item behind an entity-like, enum-like or custom type.
        /// Any other data type class, or a null descriptor, yields nothing. For example, a Flags
        /// descriptor yields its Enum's TreeKey.
        /// </summary>
        public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(DataTypeDescriptor dataTypeDescriptor)
        {
            if (dataTypeDescriptor == null)
            {
                yield break;
            }

            var dataTypeClass = dataTypeDescriptor.GetDataTypeClass();

            switch (dataTypeClass)
            {
                case DataTypeClasses.Entity:
                case DataTypeClasses.Table:
                case DataTypeClasses.Query:
                    // The cast relies on the descriptor's Type matching its class; if they do not
                    // match, an InvalidCastException is raised when the sequence is enumerated.
                    var entityType = (IEntityDataType)dataTypeDescriptor.Type;

                    yield return entityType.Entity.TreeKey;
                    break;
                case DataTypeClasses.Enum:
                case DataTypeClasses.Flags:
                    var enumType = (EnumDataType)dataTypeDescriptor.Type;

                    yield return enumType.Enum.TreeKey;
                    break;
                case DataTypeClasses.Custom:
                case DataTypeClasses.Custom2:
                    var customType = (CustomDataType)dataTypeDescriptor.Type;

                    yield return customType.Custom.TreeKey;
                    break;
            }
        }

        /// <summary>
        /// Forwards the solution's command, so any property editor can navigate through the same
        /// handler.
        /// </summary>
        [Browsable(false)]
        public ICommand GotoCommand => Solution.GotoCommand;
    }
}
