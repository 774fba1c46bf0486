using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Controls;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Notifiers;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.FileStorages;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Formatting;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Notifiers;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Common.Properties
{
	/// <summary>
	/// Base class for all <see cref="ModelProperties{T}"/> used with the <see cref="PropertiesView"/> window.
	/// </summary>
	/// <typeparam name="T">The type of <see cref="ITreeItemModel"/> the properties concern.</typeparam>
	/// <typeparam name="TViewModel">The type of <see cref="ITreeItemViewModel"/> the properties concern.</typeparam>
	public abstract class BaseProperties<T, TViewModel> : SolveLix.ViewModels.TreeView.Properties.ModelProperties<T, TViewModel>
		where T : class, ITreeItemModel
		where TViewModel : ITreeItemViewModel
	{
		/// <summary>
		/// Gets the <see cref="SolutionMapViewModel"/> where the view-model is part of.
		/// </summary>
		[Browsable(false)]
		protected SolutionMapViewModel Solution { get { return this.ViewModel.GetParent<SolutionMapViewModel>(false); } }

		/// <summary>
		/// Gets the active <see cref="ModuleViewModel"/>.
		/// </summary>
		[Browsable(false)]
		protected virtual ModuleViewModel Module { get { return this.ViewModel.GetParent<ModuleViewModel>(false); } }

		/// <summary>
		/// Gets a boolean value indicating whether editing system objects is enabled or not.
		/// </summary>
		[Browsable(false)]
		public bool EditSystemObjects => this.Solution?.EditSystemObjects ?? false;

		/// <summary>
		/// Gets the <see cref="ITreeModelMaintenanceService"/>.
		/// </summary>
		[Browsable(false)]
		public ITreeModelMaintenanceService MaintenanceService { get { return this.Solution.MaintenanceService;  } }

		/// <summary>
		/// Refuses an edit: the property grid shows the message at the property.
		/// </summary>
		protected internal void ThrowsValidationException(string message) => throw new System.ComponentModel.DataAnnotations.ValidationException(message);

		/// <summary>
		/// Gets the <see cref="IDataTypeCollectionsManager"/>.
		/// </summary>
		[Browsable(false)]
		public IDataTypeCollectionsManager TypesCollectionManager { get { return this.Solution.DataTypeCollectionsManager; } }

		/// <summary>
		/// Gets the <see cref="IDataTypeManager"/>.
		/// </summary>
		[Browsable(false)]
		public sealed override IDataTypeManager TypesManager { get { return this.Module.Model.GetTypesManager(); } }

		/// <summary>
		/// Gets the <see cref="IGlobalExpressionLinksManager"/>.
		/// </summary>
		[Browsable(false)]
		public IGlobalExpressionLinksManager LinksManager { get { return this.Module.Model.GetLinksManager(); } }

		/// <summary>
		/// Gets all available image packs.
		/// </summary>
		[Browsable(false)]
		public virtual IEnumerable<ResImagePackLink> Images
		{
			get
			{
				// The default pack is always listed first, before any pack from the resource
				// manager, so even a solution without image packs offers one choice.
				yield return ResImagePackLink.Default;

				// The parent lookup is done on enumeration, not when the property is read, and the
				// result is not checked for null, so a view-model outside a solution fails on the
				// first pack after the default.
				var solution = this.ViewModel.GetParent<SolutionMapViewModel>(false);
				foreach (var imagePack in ResImagePackLinkExtensions.GetImagePacks(solution.Solution.ResourceManager.Images))
					yield return imagePack;
			}
		}

		/// <summary>
		/// Resolves the display name of the specified <see cref="DataTypeHandle"/>.
		/// </summary>
		/// <param name="dataType">The <see cref="DataTypeHandle"/> to retrieve the display name for.</param>
		public string ResolveDataTypeDisplayName(DataTypeHandle dataType)
		{
			var datatypeDescriptor = this.TypesManager.GetDataTypeDescriptor(dataType);
			// An unknown data type gives an empty name, so callers get a string and never null.
			if (datatypeDescriptor == null)
				return string.Empty;

			return datatypeDescriptor.DisplayName;
		}

		/// <summary>
		/// Gets the available <see cref="IDatabaseConnection"/>s.
		/// </summary>
		[Browsable(false)]
		public virtual IEnumerable<DatabaseConnectionViewModel> DatabaseConnections
		{
			// Sorted by display name so the property editor shows a stable alphabetical list; the
			// sort is deferred and runs again on each enumeration.
			get { return this.Module.GetDatabaseConnections().OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Returns the <see cref="IDatabaseConnection"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		public IDatabaseConnection ResolveDatabaseConnection(TreeItemKey key)
		{
			// Looks in the module model rather than the view-models, so items not shown in the
			// tree can still be found; the first match wins, and null comes back when none
			// matches.
			return this.Module.Model.DatabaseConnections.FirstOrDefault(c => c.TreeKey == key);
		}

		/// <summary>
		/// Gets the available <see cref="IAzureConnection"/>s.
		/// </summary>
		[Browsable(false)]
		public virtual IEnumerable<AzureConnectionViewModel> AzureConnections
		{
			get { return this.Module.GetAzureConnections().OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Returns the <see cref="IAzureConnection"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		public IAzureConnection ResolveAzureConnection(TreeItemKey key)
		{
			return this.Module.Model.AzureConnections.FirstOrDefault(c => c.TreeKey == key);
		}

		/// <summary>
		/// Gets the available <see cref="IFileStorage"/>s.
		/// </summary>
		[Browsable(false)]
		public virtual IEnumerable<FileStorageViewModel> FileStorages
		{
			get
			{
				// The default storage always comes first, ahead of the name-sorted storages, and a
				// new list is built on every read.
				var collection = new List<FileStorageViewModel>() { FileStorageViewModel.DefaultFileStorage };
				collection.AddRange(this.FileStoragesWithoutDefault);
				return collection; 
			}
		}

		/// <summary>
		/// Gets the available <see cref="IFileStorage"/>s without the default <see cref="IFileStorage"/>.
		/// </summary>
		[Browsable(false)]
		public virtual IEnumerable<FileStorageViewModel> FileStoragesWithoutDefault
		{
			// The sort is deferred and repeats on each enumeration, so the list reflects the
			// module's current storages.
			get { return this.Module.GetFileStorages().OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Gets the appropriate <see cref="TreeItemKey"/> matching the specified <see cref="IFileStorage"/>.
		/// </summary>
		/// <param name="fileStorage">The <see cref="IFileStorage"/> to get the <see cref="TreeItemKey"/> for.</param>
		/// <param name="withoutDefault">A boolean value indicating whether the default could be included.</param>
		protected TreeItemKey GetFileStorageKey(IFileStorage fileStorage, bool withoutDefault = false)
		{
			// A null storage means the default one; with withoutDefault set it maps to a null key
			// instead, for lists that leave the default out.
			return fileStorage == null
				? withoutDefault ? null : FileStorageViewModel.DefaultFileStorage.TreeKey
				: fileStorage.TreeKey;
		}

		/// <summary>
		/// Returns the <see cref="IFileStorage"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected IFileStorage ResolveFileStorage(TreeItemKey key)
		{
			// The default file storage is represented by null on the model side, so its key maps
			// back to null instead of being searched for among the module's storages. This mirrors
			// GetFileStorageKey, which maps null to the default key.
			return key == FileStorageViewModel.DefaultFileStorage.TreeKey
				? null
				: this.Module.Model.FileStorages.FirstOrDefault(fs => fs.TreeKey == key);
		}

		/// <summary>
		/// Gets the available <see cref="IDataObject"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<ITreeItemViewModel> DataObjects
		{
			get { return this.Module.GetDataObjects().OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Returns the <see cref="IDataObject"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected IDataObject ResolveDataObject(TreeItemKey key)
		{
			// Lookups go through the view-models and return their models; a missing key gives
			// null.
			return this.Module.GetDataObjects().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
		}

		/// <summary>
		/// Gets the available <see cref="IWizardModel"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<IWizardModel> WizardModels
		{
			// Data sources and custom types are merged into one list sorted by display name. Union
			// drops duplicate entries by default equality before sorting.
			get { return this.Module.GetDataSources().Cast<IWizardModel>().Union(this.Module.GetCustomTypes()).OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Returns the wizard model (data source or custom type) matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected ITreeItemTypeDefinition ResolveWizardModel(TreeItemKey key)
		{
			// Data sources are searched first, so if a data source and a custom type ever share a
			// key the data source wins.
			var dataSource = this.Module.GetDataSources().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
			ITreeItemTypeDefinition wizardModel = dataSource;

			// Only when no data source matches are the custom types searched; null is returned if
			// neither matches.
			if (dataSource == null)
				wizardModel = this.Module.GetCustomTypes().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);

			return wizardModel;
		}

		/// <summary>
		/// Gets the available <see cref="DataQuery"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<ITreeItemViewModel> DataQueries
		{
			get { return this.Module.GetDataQueries().OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Returns the <see cref="DataQuery"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected DataQuery ResolveDataQuery(TreeItemKey key)
		{
			return this.Module.GetDataQueries().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
		}

		/// <summary>
		/// Gets the available <see cref="Wizard"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<ITreeItemViewModel> Wizards
		{
			get { return this.Module.GetWizards().OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Returns the <see cref="Wizard"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		public Wizard ResolveWizard(TreeItemKey key)
		{
			return this.Module.GetWizards().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
		}

		/// <summary>
		/// Gets the available <see cref="DataSource"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<ITreeItemViewModel> DataSources
		{
			// Unlike most lists here, data sources keep the module's order and are not sorted by
			// name.
			get { return this.Module.GetDataSources(); }
		}

		/// <summary>
		/// Returns the <see cref="DataSource"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		public IDataSource ResolveDataSource(TreeItemKey key)
		{
			return this.Module.GetDataSources().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
		}

		/// <summary>
		/// Returns the <see cref="IDataSourceViewModel"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		public IDataSourceViewModel ResolveDataSourceViewModel(TreeItemKey key)
		{
			return this.Module.GetDataSources().FirstOrDefault(m => m.TreeKey == key);
		}

		/// <summary>
		/// Gets the available <see cref="ValueFormatting"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<ITreeItemViewModel> ValueFormats
		{
			// Value formats are returned in module order, without sorting.
			get { return this.Module.GetValueFormats(); }
		}

		/// <summary>
		/// Returns the <see cref="ValueFormatting"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected ValueFormatting ResolveValueFormat(TreeItemKey key)
		{
			// A null key returns null without searching, so a model whose own key is null is never
			// matched.
			if (key != null)
				return this.Module.GetValueFormats().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
			else
				return null;
		}

		/// <summary>
		/// Gets a list of all available <see cref="IGlobalContext"/>s.
		/// </summary>
		/// <param name="forClient">A boolean value indicating whether to filter contexts that are available for
		/// the client or not.</param>
		/// <returns>A list of available <see cref="IGlobalContext"/>s.</returns>
		public IEnumerable<IGlobalContext> GetGlobalContexts(bool forClient = false)
		{
			// Passes forClient through, so by default the contexts are not filtered for client
			// use.
			return this.Module.GetGlobalContexts(forClient);
		}

		/// <summary>
		/// Gets the available <see cref="Control"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<ITreeItemViewModel> Controls
		{
			// Controls are returned in module order, without sorting.
			get { return this.Module.GetControls(); }
		}

		/// <summary>
		/// Returns the <see cref="Control"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected Control ResolveControl(TreeItemKey key)
		{
			if (key != null)
				return this.Module.GetControls().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
			else
				return null;
		}

		/// <summary>
		/// Gets the available <see cref="EnumType"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<ITreeItemViewModel> Enums
		{
			get { return this.Module.GetEnums().OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Returns the <see cref="EnumType"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected EnumType ResolveEnumType(TreeItemKey key)
		{
			if (key != null)
				return this.Module.GetEnums().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
			else
				return null;
		}

		/// <summary>
		/// Gets the available email <see cref="INotifier"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<NotifierViewModel> EmailNotifiers
		{
			get
			{
				// Only e-mail notifiers are offered, in module order. ResolveEmailNotifier still
				// searches every notifier, so a key of another type resolves as well.
				return this.Module.GetNotifiers().Where(n => n.Model.Type == NotifierType.Email);
			}
		}

		/// <summary>
		/// Returns the <see cref="INotifier"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected INotifier ResolveEmailNotifier(TreeItemKey key)
		{
			// Searches the model's notifiers of any type, not just e-mail ones; returns null if
			// the key is not found.
			return this.Module.Model.Notifiers.FirstOrDefault(n => n.TreeKey == key);
		}

		/// <summary>
		/// Gets the available <see cref="DomainEntityGroup"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<ITreeItemViewModel> DomainEntityGroups
		{
			get { return this.Module.GetDomainEntityGroups().OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Returns the <see cref="DomainEntityGroup"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected DomainEntityGroup ResolveDomainEntityGroup(TreeItemKey key)
		{
			return this.Module.GetDomainEntityGroups().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
		}

		/// <summary>
		/// Gets the available <see cref="DomainFieldGroup"/>s.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<ITreeItemViewModel> DomainFieldGroups
		{
			get { return this.Module.GetDomainFieldGroups().OrderBy(c => c.DisplayName); }
		}

		/// <summary>
		/// Returns the <see cref="DomainFieldGroup"/> matching the specified <see cref="TreeItemKey"/>
		/// </summary>
		/// <param name="key">The <see cref="TreeItemKey"/> to look up.</param>
		/// <returns></returns>
		protected IDomainFieldGroup ResolveDomainFieldGroup(TreeItemKey key)
		{
			return this.Module.GetDomainFieldGroups().Select(m => m.Model).FirstOrDefault(m => m.TreeKey == key);
		}

		/// <summary>
		/// Extracts the dependencies for a data type.
		/// </summary>
		/// <param name="dataType">The data type GUID to extract dependencies for.</param>
		/// <returns>A collection of all dependent <see cref="TreeItemKey"/>s.</returns>
		public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(System.Guid? dataType)
		{
			// A null GUID skips the types manager and becomes a null descriptor, which gives an
			// empty result.
			var datatypeDescriptor = dataType == null ? null : this.TypesManager.GetDataTypeDescriptor(dataType.Value);
			return this.DataTypeDependenciesExtractor(datatypeDescriptor);
		}

		/// <summary>
		/// Extracts the dependencies for a data type.
		/// </summary>
		/// <param name="dataType">The data type GUID to extract dependencies for.</param>
		/// <returns>A collection of all dependent <see cref="TreeItemKey"/>s.</returns>
		public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(System.Guid dataType)
		{
			var datatypeDescriptor = this.TypesManager.GetDataTypeDescriptor(dataType);
			return this.DataTypeDependenciesExtractor(datatypeDescriptor);
		}

		/// <summary>
		/// Extracts the dependencies for a data type.
		/// </summary>
		/// <param name="dataType">The nullable <see cref="DataTypeHandle"/> to extract dependencies for.</param>
		/// <returns>A collection of all dependent <see cref="TreeItemKey"/>s.</returns>
		public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(DataTypeHandle? dataType)
		{
			// A null handle is treated the same as an unknown type: an empty sequence.
			var datatypeDescriptor = dataType == null ? null : this.TypesManager.GetDataTypeDescriptor(dataType.Value);
			return this.DataTypeDependenciesExtractor(datatypeDescriptor);
		}

		/// <summary>
		/// Extracts the dependencies for a data type.
		/// </summary>
		/// <param name="dataType">The <see cref="DataTypeHandle"/> to extract dependencies for.</param>
		/// <returns>A collection of all dependent <see cref="TreeItemKey"/>s.</returns>
		public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(DataTypeHandle dataType)
		{
			var datatypeDescriptor = this.TypesManager.GetDataTypeDescriptor(dataType);
			return this.DataTypeDependenciesExtractor(datatypeDescriptor);
		}

		/// <summary>
		/// Extracts the dependencies for a data type.
		/// </summary>
		/// <param name="dataTypeDescriptor">The <see cref="DataTypeDescriptor"/> to extract dependencies for.</param>
		/// <returns>A collection of all dependent <see cref="TreeItemKey"/>s.</returns>
		public IEnumerable<TreeItemKey> DataTypeDependenciesExtractor(DataTypeDescriptor dataTypeDescriptor)
		{
			// This is an iterator, so nothing runs until the result is enumerated; a null
			// descriptor, for example from an unknown type, yields an empty sequence rather than
			// failing.
			if (dataTypeDescriptor == null)
				yield break;

			// Switched on the descriptor's type: the data type classes that carry an entity, enum or
			// custom type are the ones whose Type is that data type.
			switch (dataTypeDescriptor.Type)
			{
				// Entity, list, nullable and entity reference list types all carry an IEntityDataType.
				case IEntityDataType entityType:
					yield return entityType.Entity.TreeKey;
					break;
				// The key returned is the key of the enum itself, not of the data type.
				case EnumDataType enumType:
					yield return enumType.Enum.TreeKey;
					break;
				// Custom types depend on the custom type definition.
				case CustomDataType customType:
					yield return customType.Custom.TreeKey;
					break;
				// Any other class, such as a plain built-in type, yields no dependency at all, and
				// each handled class yields exactly one key.
				default:
					break;
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> for the "go to" command.
		/// </summary>
		[Browsable(false)]
		public ICommand GotoCommand { get { return this.Solution.GotoCommand; } }
	}
}
