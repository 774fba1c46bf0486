/*
 * Base for view models of a document tree: each wraps an IModelProperties for one model and keeps
 * a child collection that mirrors the model's children and its persisted folder paths. The
 * children are built on the first access to Children or VisibleChildren. Type folders come first,
 * then folders rebuilt from the model's Folders list, then one view model per child model created
 * through Root.Factory. Handle places each new item under the right folder, names it, and
 * refreshes its path and icons. Add, remove and move operations change the model container from
 * GetChildrenContainer and the view-model collection together, with virtual Before/After hooks
 * around them. The Folders list of the nearest non-folder ancestor is the persisted form of the
 * folder structure and is updated whenever folders are created, removed or moved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Common.Resources;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Folders;
using SolveLix.ViewModels.TreeView.Properties;
using VelveLia.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.ViewModels.TreeView
{
    /// <summary>
    /// Обертка над данными, необходимыми для отображения элемента дерева.
    /// Инвариант: по строковому свойству <seealso cref="RelativePath"/> всегда можно однозначно (с учетом Parent) определить, где должен располагаться элемент.
    /// Если добавляем, то путь до него уже должен быть известен.
    /// </summary>
    [AsResolveFactoryParameter]
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped, SkipGenerateInterface = true)]
    [ResolveFactoryContract(typeof(ITreeViewModelFactory<>), AllowNotSupportedMethods = true)]
    public abstract class BaseTreeViewModel : NotifyObject, ITreeItemViewModel, ITreeItemKeyHolder, IMovableChildrenContainer
    {
        /// <summary>
        /// Caption of the default property group that GetEditProperties yields first.
        /// </summary>
        private static readonly StringResource BasicPropertiesResource = new StringResource(typeof(SolveLix.ViewModels.Properties.Resources), "BasicProperties");

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected internal readonly IModelProperties _properties;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IPropertiesDecorator> _attachedProperties;

        private IOverviewProperties _overviewProperties;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isExpanded;

        /// <summary>
        /// Built once by InitializeChildren. Null means the children were never requested, which
        /// RefreshChildren and FindChildren with onlyInitialized rely on.
        /// </summary>
        private TreeViewModelAdvObservableCollection _children;
        private string _iconName;
        private string _bottomGlyphIconName;

        private BaseTreeViewModel _parent;
        private IRootViewModel _root;

        private bool _isSelected;
        /// <summary>
        /// Set when GetTypeFolders yields at least one folder; GetActualParent looks for a type
        /// folder to route into only when this is true.
        /// </summary>
        private bool _hasTypeFolders;
        /// <summary>
        /// Either the same instance as _children or a filtered projection of it, depending on
        /// _visibleChildrenFilter.
        /// </summary>
        private IAdvObservableCollection<ITreeItemViewModel> _visibleChildren;
        private readonly Func<ITreeItemViewModel, bool> _visibleChildrenFilter;
        private bool _isInEditMode;
        private bool _isCutted;

        /// <summary>
        /// Defaults to the flag of the model properties; system items are read-only, and by default
        /// they cannot be removed or cut.
        /// </summary>
        public virtual bool IsSystem => _properties.IsSystem;
        public abstract string DefaultIconName { get; }
        public abstract string TypeName { get; }
        public abstract string TypePluralName { get; }

        public static ImageGroupName IconImageGroup { get; set; }
        public static ImageGroupName IconGlyphImageGroup { get; set; }

        /// <summary>
        /// Attaches a freshly created view model to the tree. The parent passed in is only the
        /// requested container: the item actually goes to the folder that GetActualParent picks
        /// from relativePath, the system flag and the item's type. Parent is set before the item is
        /// added to Children, so property initialisation sees the final parent. Without a parent
        /// the item is only named. The refresh calls run after placement because
        /// RefreshRelativePath reads the new parent's tree path.
        /// </summary>
        internal static void Handle(string relativePath, BaseTreeViewModel parent, BaseTreeViewModel viewModel)
        {
            var viewModelType = viewModel.GetType();
            var actualParent = parent?.GetActualParent(relativePath, viewModel.IsSystem, viewModelType);
            if (parent != null)
            {
                viewModel.Parent = actualParent;
                //фикс загрузки атрибутов свойств
                if (!viewModel.IsFolder)
                {
                    var attachedProperties = parent.GetRealParent().GetAttachedProperties(viewModel);
                    if (attachedProperties != null)
                    {
                        var propertyList = attachedProperties.ToList();
                        // An empty result leaves the field null so AttachedProperties can create
                        // its own list later.
                        if (propertyList.Count > 0)
                        {
                            viewModel._attachedProperties = propertyList;
                        }
                    }
                }

                actualParent.Children.Add(viewModel);
                // Generated names only need to be unique among the models under the nearest
                // TypeFolderViewModel at or above the actual parent; with no such ancestor the
                // list is empty.
                HandleName(viewModel, actualParent.GetAllScopeChildrenNames<TypeFolderViewModel>());
            }
            else
            {
                HandleName(viewModel);
            }

            viewModel.RefreshRelativePath();
            viewModel.RefreshIcon();
            viewModel.RefreshBottomGlyph();
            viewModel.EndInitialization();
        }

        /// <summary>
        /// Gives an unnamed item a default name and leaves a named one unchanged. The suffix is
        /// chosen in this order: the model's INameSuffix value, then the localised or raw
        /// NameSuffix of the AddNewAttribute on the view model type, then the view model type name.
        /// For example, a view model class with no attribute and a model without INameSuffix uses
        /// its own class name. The model may normalise the suffix before NameHelper builds the name
        /// against uniqueNames.
        /// </summary>
        public static void HandleName(BaseTreeViewModel viewModel, IEnumerable<string> uniqueNames = null)
        {
            var properties = viewModel._properties;
            if (!string.IsNullOrEmpty(properties.Name))
            {
                return;
            }
            var attribute = viewModel.GetType().GetCustomAttribute<AddNewAttribute>();
            string nameSuffix = (properties.Model as INameSuffix)?.NameSuffix;
            if (string.IsNullOrWhiteSpace(nameSuffix))
                nameSuffix = attribute?.GetLocalization(attribute.NameSuffix) ?? attribute?.NameSuffix;
            nameSuffix = String.IsNullOrWhiteSpace(nameSuffix) ? viewModel.GetType().Name : nameSuffix;

            if (properties.Model != null)
            {
                nameSuffix = properties.Model.GetNormalizedName(nameSuffix);
            }
            properties.Name = NameHelper.GenerateUniqueName(uniqueNames ?? Array.Empty<string>(), nameSuffix);
        }


        /// <summary>
        /// Yields an item's edit properties, then its attached properties that were not already
        /// among them, so sets that GetEditProperties already includes appear once. A null item
        /// yields nothing.
        /// </summary>
        public static IEnumerable<IPropertiesDecorator> GetPropertySet(ITreeItemViewModel item)
        {
            if (item == null)
                yield break;

            // Materialised so the Contains check below does not re-run GetEditProperties; the base
            // version creates a new decorator on each enumeration.
            var editProperties = item.GetEditProperties().ToList();
            foreach (var editProperty in editProperties)
                yield return editProperty;

            foreach (var attachedProperty in item.AttachedProperties.Where(attached => !editProperties.Contains(attached)))
                yield return attachedProperty;
        }

        protected BaseTreeViewModel(IModelProperties properties, Func<ITreeItemViewModel, bool> visibleChildrenFilter = null)
        {
            _properties = properties;
            _visibleChildrenFilter = visibleChildrenFilter;
            // From here on, model-property changes reach DisplayName, the icon and glyph refresh,
            // and OnPropertiesChanged.
            _properties.PropertyChanged += Properties_PropertyChanged;
        }

        public virtual TreeItemKey TreeKey => _properties.Model.TreeKey;
        ITreeItemModel ITreeItemViewModel.Model => _properties.Model;

        public string DisplayName
        {
            get => _properties.Name;
            set => _properties.Name = value;
        }

        public IDocumentAreaHolderTreeItemViewModel DocumentViewModel
        {
            // Walks from this item up through Parent and returns the first
            // IDocumentAreaHolderTreeItemViewModel whose IsActive is true, or null when no item
            // qualifies.
            get
            {
                BaseTreeViewModel container = this;
                while (container != null)
                {
                    if (container is IDocumentAreaHolderTreeItemViewModel holder && holder.IsActive)
                    {
                        return holder;
                    }

                    container = container.Parent;
                }

                return null;
            }
        }

        public ITreeItemViewModel NavigationItem
        {
            // Returns the first item at or above this one whose IsNavigationItem is true; by
            // default that is an item that is its own DocumentViewModel.
            get
            {
                var result = this;
                while (result != null)
                {
                    if (result.IsNavigationItem)
                    {
                        return result;
                    }
                    result = result.Parent;
                }
                return null;
            }
        }

        protected virtual bool IsNavigationItem => DocumentViewModel == this;


        /// <summary>
        /// Родитель данной модели-обертки. Т.к. у корневой модели не может быть родителя (свойство = null), проверять такое свойство прямо в View неудобно.
        /// </summary>
        public BaseTreeViewModel Parent
        {
            get => _parent;
            // Every assignment, including null when an item is detached, also calls Init on
            // IViewModelProperties with this item.
            set
            {
                _parent = value;
                if (_properties is IViewModelProperties viewModelProperties)
                {
                    viewModelProperties.Init(this);
                }
            }
        }

        ITreeItemViewModel ITreeItemViewModel.Parent => Parent;

        /// <summary>
        /// Определяет, нужно ли включать данный элемент в относительный путь к вложенному. Например для свойства <see cref="TypeFolderViewModel.IsTreePathSkipped"/>.
        /// </summary>
        public virtual bool IsTreePathSkipped => false;

        /// <summary>
        /// Определяет, нужно ли включать данный элемент в относительный путь к вложенному. Например для свойства <see cref="TypeFolderViewModel.IsTreePathSkipped"/>.
        /// </summary>
        public virtual bool IncludeToFullName => true;

        /// <summary>
        /// Resolved on first read by climbing to the topmost ancestor, then cached; the internal
        /// setter can supply it directly.
        /// </summary>
        public IRootViewModel Root { get => _root ?? (_root = GetRoot()); internal set => _root = value; }

        /// <summary>
        /// An item without a parent returns itself as a root, or null. Otherwise the topmost
        /// ancestor is cast directly, so it must implement IRootViewModel.
        /// </summary>
        private IRootViewModel GetRoot()
        {
            if (Parent == null)
            {
                return this as IRootViewModel;
            }

            var result = Parent;
            while (result.Parent != null)
            {
                result = result.Parent;
            }
            return (IRootViewModel)result;
        }

        public virtual bool IsSystemHidden => false;

        /// <summary>
        /// Only properties that implement IReplaceableModelProperties can swap their model; for
        /// others the call does nothing.
        /// </summary>
        protected virtual void ReplaceTreeModelCore(ITreeItemModel model)
        {
            if (_properties is IReplaceableModelProperties replaceableProperties)
            {
                replaceableProperties.ReplaceModel(model);
            }
        }

        public void ReplaceTreeModel(ITreeItemModel model)
        {
            ReplaceTreeModelCore(model);
        }

        /// <summary>
        /// Removes a child from the view-model collection only, leaving the model containers
        /// untouched, and detaches it by clearing Parent. Null is ignored. The children are built
        /// first so the removal applies to the real collection.
        /// </summary>
        protected void RemoveDirectChildWithoutModel(ITreeItemViewModel child)
        {
            if (child == null)
            {
                return;
            }

            InitializeChildren();
            if (_children.Contains(child))
            {
                _children.Remove(child);
            }

            if (child is BaseTreeViewModel childViewModel)
            {
                childViewModel.Parent = null;
            }
        }

        public void SyncChildrenWithModels(IEnumerable<ITreeItemModel> models)
        {
            SyncModelChildren(models);
        }

        public bool IsReadOnly => IsSystem;

        /// <summary>
        /// Гид модели. Всегда уникальный в рамках приложения. Идентифицирует модель. Должен использоваться для установки соответствия моей - обертка-данные
        /// </summary>
        public string ItemKey { get; protected set; }

        /// <summary>
        /// Свойство контейнера
        /// </summary>
        public virtual bool IsSelected
        {
            get => _isSelected;
            set
            {
                // An unchanged value returns early, so no notifications fire and the parent is not
                // expanded again.
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                //Когда ребенок развернут, то и родительский элемент тоже должен быть развернут
                if (_isSelected && Parent != null)
                {
                    Parent.IsExpanded = true;
                }
                OnPropertyChanged(nameof(IsSelected));
                OnPropertyChanged(nameof(IsHighlighted));
            }
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // There is no equality check here: every assignment runs OnIsExpandedChange and
                // raises the notification, and true propagates up to the root.
                _isExpanded = value;
                //Когда ребенок развернут, то и родительский элемент тоже должен быть развернут
                if (_isExpanded && Parent != null)
                {
                    Parent.IsExpanded = true;
                }
                OnIsExpandedChange();
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        protected virtual void OnIsExpandedChange()
        {

        }

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set
            {
                _isInEditMode = value;
                OnPropertyChanged(nameof(IsInEditMode));
            }
        }

        /// <summary>
        /// Cвйоство указывает подсвечивать ли текущий элемент. Элемент должен подсвечиваться не только когда он выбран,
        /// но и когда его ребенго-потомок выбран.
        /// </summary>
        public bool IsHighlighted => _isSelected || CalcIsHighlightedFromChildren();

        /// <summary>
        /// True only when SupportedChildren is non-null and holds at least one type; the base
        /// returns an empty array.
        /// </summary>
        public virtual bool CanAddChild => SupportedChildren != null && SupportedChildren.Length != 0;

        /// <summary>
        /// Цель - поддержка модели, которая может быть расширена за счет своего родителя.
        /// </summary>
        public virtual bool CanRemove => !IsSystem;

        public virtual bool CanCopy => false;

        public virtual bool CanCut => !IsSystem;

        /// <summary>
        /// Копирует модель в новый контейнер (для копирования/вставки в том числе)
        /// </summary>
        public virtual ITreeItemModel CopyModel(ITreeItemViewModel parent)
        {
            // The base class cannot copy, which matches CanCopy being false by default.
            throw new NotSupportedException();
        }

        public IModelProperties Properties => _properties;

        /// <summary>
        /// Created empty on the first read if Handle did not attach a list.
        /// </summary>
        public IReadOnlyList<IPropertiesDecorator> AttachedProperties => _attachedProperties ?? (_attachedProperties = new List<IPropertiesDecorator>());

        /// <summary>
        /// Built once through GetOverview and cached for later reads.
        /// </summary>
        public IOverviewProperties OverviewProperties => _overviewProperties ?? (_overviewProperties = GetOverview());

        protected virtual IOverviewProperties GetOverview()
        {
            return GetOverviewProperties();
        }

        protected virtual BaseOverviewProperties GetOverviewProperties()
        {
            return new DefaultOverviewProperties(this);
        }

        /// <summary>
        /// Конкретная реализация определяет, какого типа объекты можно добавить в данный контейнер.
        /// </summary>
        public virtual Type[] SupportedChildren => Array.Empty<Type>();

        /// <summary>
        /// Дочерние элементы короой либо то, что нейдем фильтром (свойство задается в конструкторе).
        /// Изменения этой коллекции нужно совершать только в данном классе
        /// </summary>
        public virtual IAdvObservableCollection<ITreeItemViewModel> VisibleChildren
        {
            get
            {
                // Reading either collection calls InitializeChildren, which on first access may
                // build child view models through Root.Factory.
                InitializeChildren();
                return _visibleChildren;
            }
        }

        /// <summary>
        /// Все дочерние элементы (со всей рекурсией)
        /// </summary>
        public virtual TreeViewModelAdvObservableCollection Children
        {
            get
            {
                InitializeChildren();
                return _children;
            }
        }

        IAdvObservableCollection<ITreeItemViewModel> ITreeItemViewModel.Children => Children;


        /// <summary>
        /// Те, кто находятся НЕ в папке
        /// </summary>
        public IEnumerable<ITreeItemViewModel> AllChildren
        {
            // Yields the items placed directly in this container first, then, depth-first, the
            // items inside each FolderViewModel child through its own AllChildren; the folders
            // themselves are never yielded.
            get
            {
                foreach (var child in Children.Where(child => !(child is FolderViewModel)))
                {
                    yield return child;
                }

                foreach (var folder in Children.OfType<FolderViewModel>())
                {
                    foreach (var child in folder.AllChildren)
                    {
                        yield return child;
                    }
                }
            }
        }

        public IEnumerable<IOverviewProperties> AllChildrenOverview => AllChildren.Select(child => child.OverviewProperties);

        /// <summary>
        /// Используем самый первый родитель определенного типа. Например, нужно получить модель-родителя <see cref="LibraryViewModel"/> для
        /// получения доступа к группам пользовательских типов. Можно получить конкретный LibraryViewModel, а не можно обращаться к верхней библиотеке через Root
        /// например. Это учитывает, что реально мы можем находиться внутри лолиотеки, которая вложена в другую библиотеку.
        /// </summary>
        /// <typeparam name="T">Тип, по которому осуществляется поиск родителя. Если не нужен "глубокий" поиск по типу, то задайте конкретный тип.
        /// Например, в случае поиска родительской библиотеки укажите конкретный тип.</typeparam>
        /// <param name="startFromCurrent">начинать поиск с текущего элемента</param>
        public T GetParent<T>(bool startFromCurrent = false) where T : class, ITreeItemViewModel
        {
            // Starts from Parent unless startFromCurrent is set and returns the nearest match, so
            // in nested containers of the same type the closest one wins.
            for (var result = startFromCurrent ? this : Parent; result != null; result = result.Parent)
            {
                if (result is T)
                {
                    return result as T;
                }
            }

            return null;
        }

        /// <summary>
        /// Поиск первого дочернего объекта определенного типа (при пустом предикате, или предикате, равном true)
        /// </summary>
        /// <typeparam name="T">Тип, объекты которого ищуться</typeparam>
        /// <param name="predicate">Условия для поиска</param>
        /// <param name="recursive">Включать ли поиск в сабдиректориях</param>
        /// <param name="onlyInitialized">Рассматривать только инициализированные директории</param>
        public IEnumerable<T> FindChildren<T>(Func<T, bool> predicate = null, bool recursive = false, bool onlyInitialized = false)
        {
            // With onlyInitialized, an item whose children were never built yields nothing and is
            // not forced to build them.
            if (onlyInitialized && _children == null)
            {
                yield break;
            }

            // A null predicate matches everything.
            predicate ??= _ => { return true; };
            foreach (var child in AllChildren.OfType<T>().Where(predicate))
            {
                yield return child;
            }
            if (!recursive)
            {
                yield break;
            }
            {
                // Each child's own FindChildren yields that child's matches and recurses further.
                // Results therefore come as this item's matches first, then each child's subtree
                // in turn.
                foreach (var result in AllChildren.SelectMany(searchChild => searchChild.FindChildren(predicate, true, onlyInitialized)))
                {
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Builds the child collections once. The collection gets an order-based comparer when
        /// children can move and a name-based one otherwise.
        /// </summary>
        private void InitializeChildren()
        {
            if (_children != null)
            {
                return;
            }

            _children = new TreeViewModelAdvObservableCollection(CanChildrenMove ? TreeViewModelByOrderComparer.Instance : TreeViewModelByNameComparer.Instance);
            // _children is assigned before FillChildren, so reads of Children during filling see
            // the collection being built instead of starting a second build.
            FillChildren();

            _visibleChildren = _visibleChildrenFilter == null ? _children : _children.ToObservable(x => x, x => x, _visibleChildrenFilter);
            // Subscribed after filling, so the initial population never reaches
            // Children_CollectionChanged or OnChildrenChanged.
            _children.CollectionChanged += Children_CollectionChanged;
        }

        /// <summary>
        /// Type folders and persisted folders are created before the child models, so Handle can
        /// place each child into an existing folder.
        /// </summary>
        private void FillChildren()
        {
            FoldersFirstInitialization();
            var childModels = GetModelChildren();
            if (childModels == null)
            {
                return;
            }
            foreach (var child in childModels)
            {
                AddViewModel(child);
            }
        }

        /// <summary>
        /// Полная пересборка дочерних элементов.
        /// </summary>
        public void RefreshChildren()
        {
            // Does nothing if the children were never built. Otherwise it removes items from the
            // end one at a time and refills. VisibleChildren is not reassigned, so a filtered
            // projection keeps following _children.
            if (_children == null)
            {
                return;
            }

            while (_children.Count > 0)
            {
                _children.RemoveAt(_children.Count - 1);
            }

            FillChildren();
        }

        /// <summary>
        /// Reconciles the children with a desired set of models in two passes. First, each child
        /// whose model matches none of the desired ones is removed through RemoveChild, which also
        /// removes it from the model container; children without a model stay. Then each desired
        /// model either reuses the matching child, swapping in the new instance when it is a
        /// different object, or is added with AddChild. Null models are dropped. Example: with
        /// children for A and B and desired models B' (matching B) and C, A is removed, B takes B',
        /// and C is added.
        /// </summary>
        protected void SyncModelChildren(IEnumerable<ITreeItemModel> models)
        {
            InitializeChildren();
            var desiredModels = models.Where(model => model != null).ToList();

            foreach (var child in Children.ToArray())
            {
                var childModel = child.Properties?.Model;
                if (childModel != null && desiredModels.All(model => !TreeModelsMatch(childModel, model)))
                {
                    RemoveChild(child);
                }
            }

            foreach (var model in desiredModels)
            {
                if (Children.FirstOrDefault(child =>
                {
                    var childModel = child.Properties?.Model;
                    return childModel != null && TreeModelsMatch(childModel, model);
                }) is BaseTreeViewModel existingChild)
                {
                    if (!ReferenceEquals(existingChild.Properties.Model, model))
                    {
                        existingChild.ReplaceTreeModelCore(model);
                    }

                    continue;
                }

                AddChild(model);
            }
        }

        /// <summary>
        /// Two models match only when they have the same runtime type. If both expose a Guid and
        /// the existing one is not Guid.Empty, the Guids decide. Otherwise the names are compared
        /// case-insensitively, so "Table1" matches "TABLE1".
        /// </summary>
        private static bool TreeModelsMatch(ITreeItemModel existingModel, ITreeItemModel desiredModel)
        {
            if (existingModel == null || desiredModel == null)
            {
                return false;
            }

            if (existingModel.GetType() != desiredModel.GetType())
            {
                return false;
            }
            var existingGuid = TryReadStableGuid(existingModel);
            var desiredGuid = TryReadStableGuid(desiredModel);
            if (existingGuid.HasValue && desiredGuid.HasValue && existingGuid.Value != Guid.Empty)
            {
                return existingGuid == desiredGuid;
            }

            return string.Equals(existingModel.Name, desiredModel.Name, StringComparison.OrdinalIgnoreCase);
        }

        private static Guid? TryReadStableGuid(ITreeItemModel model)
        {
            // Looked up by reflection on the runtime type; a model without a public instance
            // property named Guid of type Guid yields null.
            var guidProperty = model.GetType().GetProperty("Guid", BindingFlags.Instance | BindingFlags.Public);
            return guidProperty?.PropertyType == typeof(Guid) &&
                guidProperty.GetValue(model) is Guid guid
                    ? guid
                    : null;
        }

        /// <summary>
        /// Raises VisibleChildren twice, first while the field is null and then with the same
        /// collection restored, so bound views drop it and read it again. The first line also makes
        /// sure the children are built.
        /// </summary>
        public void RenewVisibleChildren()
        {
            var previousVisibleChildren = VisibleChildren;
            _visibleChildren = null;
            OnPropertyChanged(nameof(VisibleChildren));
            _visibleChildren = previousVisibleChildren;
            OnPropertyChanged(nameof(VisibleChildren));
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //Ребенок перемещен и его можно перемещать
            if (e.Action == NotifyCollectionChangedAction.Move && CanChildrenMove)
            {
                // Only Move events in a movable container are mirrored into the model. The shift
                // is the new index minus the old one, so moving an item from index 3 to 1 shifts
                // its model, together with OldItems.Count items, by -2 in the model container.
                var item = Children[e.NewStartingIndex];
                var model = item.Properties.Model;
                MoveChildren(model, e.NewStartingIndex - e.OldStartingIndex, e.OldItems.Count);
            }
            // Every change, not only moves, reaches OnChildrenChanged.
            OnChildrenChanged();
        }

        protected virtual void OnChildrenChanged()
        {
        }

        protected virtual void EndInitialization()
        {
        }

        protected virtual IEnumerable<ITreeItemModel> GetModelChildren()
        {
            yield break;
        }

        public ITreeItemViewModel AddChild(Type viewModelType)
        {
            // Folders have no model, so the factory creates them directly under this item. Any
            // other type gets a new model from the factory, which then goes through
            // AddChild(model).
            if (viewModelType == typeof(FolderViewModel))
            {
                return Root.Factory.CreateViewModel(viewModelType, this);
            }

            var model = Root.Factory.CreateModel(viewModelType);
            return AddChild(model);
        }

        public T AddChild<T>() where T : ITreeItemViewModel
        {
            return (T)AddChild(typeof(T));
        }

        public ITreeItemViewModel AddChild(ITreeItemModel model)
        {
            // The view model is created only when the model was accepted into its container.
            // Otherwise result is null, yet the AllChildren notification and
            // AfterAddChildViewModel still run with that null.
            var result = AddModelChild(model) ? AddViewModel(model) : null;
            OnPropertyChanged(nameof(AllChildren));
            AfterAddChildViewModel(result);
            return result;
        }

        /// <summary>
        /// Получить свойства для редактирования элемента
        /// </summary>
        public virtual IEnumerable<IPropertiesDecorator> GetEditProperties()
        {
            // The first set always shows the basic properties together with the current icon and
            // glyph names; the attached sets follow.
            yield return new PropertiesDecorator(BasicPropertiesResource, IconName, BottomGlyphIconName, _properties);
            if (_attachedProperties != null)
            {
                foreach (var prop in _attachedProperties)
                {
                    yield return prop;
                }
            }
        }

        /// <summary>
        /// Adds the model to the container for its runtime type. It returns false without changes
        /// when BeforeAddModelChild vetoes or no container exists. GetChildrenContainer has to be
        /// overridden for this to work, because the base throws NotSupportedException.
        /// </summary>
        protected internal bool AddModelChild(ITreeItemModel model)
        {
            if (!BeforeAddModelChild(model))
            {
                return false;
            }

            var container = GetChildrenContainer(model.GetType());
            if (container == null)
            {
                return false;
            }

            container.Add(model);
            AfterAddChildModel(model);
            return true;
        }

        protected internal virtual bool BeforeAddModelChild(ITreeItemModel model)
        {
            return true; // default behavior
        }

        protected internal virtual void AfterAddChildModel(ITreeItemModel model)
        {
        }

        protected virtual void AfterAddChildViewModel(ITreeItemViewModel viewModel)
        {
        }

        private ITreeItemViewModel AddViewModel(ITreeItemModel child)
        {
            // Only asks Root.Factory for the view model of the model, with this item as parent;
            // nothing here adds it to Children.
            return Root.Factory.CreateViewModel(child, this);
        }

        /// <summary>
        /// A FolderViewModel of that exact type is emptied by removing each of its children first.
        /// Its path and the folder itself are removed only if all of those removals succeeded,
        /// although the remaining removals continue after a failure. Any other item is removed from
        /// the model container first, and from Children only when that succeeds.
        /// </summary>
        public bool RemoveChild(ITreeItemViewModel child)
        {
            if (child.GetType() == typeof(FolderViewModel))
            {
                var items = child.Children.ToArray();
                var result = true;
                foreach (var item in items)
                {
                    result &= child.RemoveChild(item);
                }
                if (result)
                {
                    // Folder paths are stored on the nearest non-folder ancestor, so that is where
                    // this one is removed.
                    GetRealParent()._properties.Model.Folders.Remove(child.GetTreePath(true));
                    Children.Remove(child);
                }
                return result;
            }
            if (RemoveModelChild(child.Properties.Model))
            {
                Children.Remove(child);
                AfterRemoveChildViewModel(child);
                OnPropertyChanged(nameof(AllChildren));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves an item under this item, or into this folder when this item is a folder. It
        /// returns false when the item is already a direct child or is not a BaseTreeViewModel.
        /// Within the same real parent, only the view model is re-parented and the persisted folder
        /// paths are updated. Across real parents the work goes to MoveToDifferentParent, whose
        /// base version throws NotSupportedException.
        /// </summary>
        public bool MoveTo(ITreeItemViewModel item)
        {
            //В тот же родительский TreeView нельзя перемещать
            if (this == item.Parent)
            {
                return false;
            }
            if (!(item is BaseTreeViewModel itemVm))
            {
                return false;
            }

            var oldParentReal = itemVm.Parent.GetRealParent();
            var newParent = IsFolder ? GetRealParent() : this;
            if (newParent == oldParentReal)
            {
                if (itemVm.IsFolder)
                {
                    var oldParent = itemVm.GetRealParent();
                    // The paths of the moved folder and of each folder nested in it are computed
                    // from the old position, so they are removed before the move and re-added
                    // below with the new paths.
                    oldParent._properties.Model.Folders.Remove(itemVm.GetTreePath(true));

                    foreach (var folder in itemVm.Children.Recursive().OfType<FolderViewModel>())
                    {
                        oldParent._properties.Model.Folders.Remove(folder.GetTreePath(true));
                    }
                }

                item.Parent.Children.Remove(itemVm);
                // A folder target takes the item directly. Otherwise the target folder is chosen
                // as in Handle, by the system flag and by the item's type, or by the types a moved
                // folder supports.
                var actualNewParent = IsFolder ? this : GetActualParent(null, item.IsSystem,
                    item.IsFolder ? item.SupportedChildren : new[] { item.GetType() });
                actualNewParent.Children.Add(itemVm);
                // Parent is assigned after Add and before RefreshRelativePath, which reads the new
                // parent's tree path.
                itemVm.Parent = actualNewParent;
                itemVm.RefreshRelativePath();
                if (itemVm.IsFolder)
                {
                    var newParentReal = itemVm.GetRealParent();
                    newParentReal._properties.Model.Folders.Add(itemVm.GetTreePath(true));

                    foreach (var folder in itemVm.Children.Recursive().OfType<FolderViewModel>())
                    {
                        newParentReal._properties.Model.Folders.Add(folder.GetTreePath(true));
                    }
                }
                return true;
            }
            return newParent.MoveToDifferentParent(itemVm, oldParentReal);
        }

        protected virtual bool MoveToDifferentParent(BaseTreeViewModel item, BaseTreeViewModel oldParent)
        {
            throw new NotSupportedException("Cut-Paste operation between different real parent doesn't supported");
        }

        /// <summary>
        /// Works like AddModelChild in reverse: BeforeRemoveChildModel can veto it, and it returns
        /// false when no container exists for the model type.
        /// </summary>
        protected internal bool RemoveModelChild(ITreeItemModel model)
        {
            if (!BeforeRemoveChildModel(model))
            {
                return false;
            }

            var container = GetChildrenContainer(model.GetType());
            if (container == null)
            {
                return false;
            }

            container.Remove(model);
            AfterRemoveChildModel(model);
            return true;
        }

        protected internal virtual bool BeforeRemoveChildModel(ITreeItemModel model)
        {
            return true; // default behavior
        }

        protected internal virtual void AfterRemoveChildModel(ITreeItemModel model)
        {
        }

        protected virtual void AfterRemoveChildViewModel(ITreeItemViewModel child)
        {
        }

        public virtual void ChildIsSelected(ITreeItemViewModel child)
        {
        }

        public virtual IEnumerable<IPropertiesDecorator> GetAttachedProperties(ITreeItemViewModel viewModel)
        {
            yield break;
        }

        public virtual IEnumerable<string> GetAllChildrenNames()
        {
            return Children.Select(item => item.Properties.Name);
        }

        private void Properties_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Name changes raise DisplayName, but every property change refreshes the icon
            // and glyph before OnPropertiesChanged runs.
            if (e.PropertyName == nameof(IModelProperties.Name))
            {
                OnPropertyChanged(nameof(DisplayName));
            }
            RefreshIcon();
            RefreshBottomGlyph();
            OnPropertiesChanged(e);
        }

        protected virtual void OnPropertiesChanged(PropertyChangedEventArgs e)
        {
        }

        protected virtual bool CalcIsHighlightedFromChildren() => false;

        /// <summary>
        /// Установка конкретной иконки для отображения в дереве
        /// </summary>
        public virtual void RefreshIcon()
        {
        }

        public virtual void RefreshBottomGlyph()
        {
        }

        public virtual IAdvList GetChildrenContainer(Type itemModelType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Turns the base NotSupportedException into null, so CanMoveUp and CanMoveDown return
        /// false for items without a container, including items with no model.
        /// </summary>
        private IAdvList TryGetChildrenContainer(Type itemModelType)
        {
            if (itemModelType == null)
            {
                return null;
            }

            try
            {
                return GetChildrenContainer(itemModelType);
            }
            catch (NotSupportedException)
            {
                return null;
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }

        public virtual string IconName
        {
            get
            {
                // An explicitly set name overrides DefaultIconName. An empty result gives null;
                // anything else is expanded through the static IconImageGroup.
                var iconName = _iconName ?? DefaultIconName;
                return string.IsNullOrEmpty(iconName) ? null : IconImageGroup.GetFullName(iconName);
            }
            protected set
            {
                // Compared with the raw short name, not with the expanded name the getter returns.
                if (_iconName == value)
                {
                    return;
                }
                _iconName = value;
                OnPropertyChanged(nameof(IconName));
            }
        }

        public virtual string BottomGlyphIconName
        {
            get => String.IsNullOrEmpty(_bottomGlyphIconName) ? null : IconGlyphImageGroup.GetFullName(_bottomGlyphIconName);
            protected set
            {
                if (_bottomGlyphIconName == value)
                {
                    return;
                }

                _bottomGlyphIconName = value;
                OnPropertyChanged(nameof(BottomGlyphIconName));
            }
        }

        protected void RestoreDefaultIcon()
        {
            // Clearing the override makes IconName fall back to DefaultIconName.
            IconName = null;
        }

        protected void ClearBottomGlyph()
        {
            BottomGlyphIconName = null;
        }

        public virtual bool IsFolder => false;

        public bool IsCutted
        {
            get => _isCutted;

            set
            {
                _isCutted = value;
                OnPropertyChanged(nameof(IsCutted));
            }
        }

        public virtual bool SupportFolders => false;
        /// <summary>
        /// Overrides supply the type folders; the base yields none, so _hasTypeFolders stays false.
        /// </summary>
        protected virtual IEnumerable<TypeFolderViewModel> GetTypeFolders()
        {
            yield break;
        }

        /// <summary>
        /// Builds type folders, then folders from the model's persisted Folders paths. Paths are
        /// processed shortest first, so shallow folders exist before deeper ones are resolved.
        /// </summary>
        private void FoldersFirstInitialization()
        {
            foreach (var folder in GetTypeFolders())
            {
                _hasTypeFolders = true;
                // A type folder must not support types its container lacks: a parent supporting
                // {A, B} accepts folders for {A} or {A, B} but throws for one that includes C.
                if (folder.SupportedChildren.Except(SupportedChildren).Any())
                {
                    throw new Exception($"Folder '{folder.DisplayName}' contains parent's unsupported types");
                }
                Handle(null, this, folder);
            }

            // Persisted folders are rebuilt only when the model reports HasFolders; a null model
            // skips this step too.
            if (_properties.Model is not { HasFolders: true })
            {
                return;
            }

            foreach (var path in _properties.Model.Folders.Select(f => f.ParseRelativePath().ToArray()).OrderBy(a => a.Length))
            {
                if (path.Length == 0)
                {
                    continue;
                }

                var parent = this;
                var start = 0;

                // A first segment that names a type folder (case-insensitive) makes that folder
                // the starting point and drops the segment.
                var typeFolder = Children.OfType<TypeFolderViewModel>()
                    .FirstOrDefault(tf => string.Equals(tf.Properties.Name, path[0].Value, StringComparison.OrdinalIgnoreCase));
                if (typeFolder != null)
                {
                    parent = typeFolder;
                    start = 1;
                }
                else if (!SupportFolders)
                {
                    // Skip any mirror-name segments when locating type folders.
                    while (start < path.Length && TreeSectionMirrorPaths.IsMirrorName(path[start].Value))
                    {
                        var mirrorName = path[start].Value;
                        var existingMirror = Children.OfType<TypeFolderViewModel>()
                            .FirstOrDefault(tf => string.Equals(tf.Properties.Name, mirrorName, StringComparison.OrdinalIgnoreCase));
                        if (existingMirror != null)
                        {
                            parent = existingMirror;
                        }

                        start++;
                    }

                    if (parent == this)
                    {
                        continue;
                    }
                }

                // Example: with the path [Tables, X, Y] and a type folder named Tables, rest is
                // [X, Y]. X is then found or created through GetActualParent, which records it in
                // Folders, and Y is created under X.
                var rest = path.Skip(start).ToArray();
                if (rest.Length == 0)
                {
                    continue;
                }

                if (rest.Length > 1)
                {
                    parent = parent.GetActualParent(rest.Take(rest.Length - 1).ToArray(), false);
                    if (parent == null)
                    {
                        continue;
                    }
                }

                var folderPair = rest[rest.Length - 1];

                // Do not create FolderViewModel for internal mirror segments.
                if (TreeSectionMirrorPaths.IsMirrorName(folderPair.Value))
                {
                    continue;
                }

                // The last segment becomes a new folder, placed through Handle.
                InitFolder(folderPair, parent);
            }
        }

        public virtual void RefreshRelativePath()
        {
            // Copies the parent's tree path into the model, so it has to run after Parent changes;
            // an item without a model or parent keeps its old value.
            if (_properties.Model != null && Parent != null)
            {
                _properties.Model.RelativeTreePath = Parent.GetTreePath(true);
            }
        }

        /// <summary>
        /// Walks the path segments down from this item. It reuses folders matched by ItemKey when
        /// the segment has a key and by name otherwise, and creates the missing ones. A new
        /// folder's path is added to the real parent's Folders unless the segment is "System" or
        /// the list already holds that path.
        /// </summary>
        private BaseTreeViewModel GetActualParent(KeyValuePair<string, string>[] path, bool isSystem)
        {
            var result = this;
            foreach (var pair in path)
            {
                // Mirror section segments must not be stored as FolderViewModel children.
                if (TreeSectionMirrorPaths.IsMirrorName(pair.Value))
                {
                    continue;
                }

                // For system items, a "System" segment directly inside a folder that is itself
                // named "System" is skipped, so such paths do not nest a second System folder.
                if (isSystem && string.Equals(pair.Value, "System", StringComparison.OrdinalIgnoreCase)
                    && result is FolderViewModel currentFolder
                    && string.Equals(currentFolder.Properties.Name, "System", StringComparison.OrdinalIgnoreCase))
                {
                    // A nested "System" folder inside the system folder is skipped.
                    continue;
                }

                //Простое получение папки по состыковке имен
                var preinitializedResult = result.Children.OfType<FolderViewModel>()
                    .FirstOrDefault(f => pair.Key != null ? f.ItemKey == pair.Key : f.Properties.Name == pair.Value);
                if (preinitializedResult != null)
                {
                    result = preinitializedResult;
                    continue;
                }

                //Созадем папку
                var folder = InitFolder(pair, result);

                //Сохраняем путь в свойство Folders
                var folderPath = folder.GetTreePath(true);
                if (!TreeSectionMirrorPaths.IsMirrorName(pair.Value) &&
                    !IsPersistedTreeFolderName(pair.Value) &&
                    !FolderListContains(result.GetRealParent()._properties.Model.Folders, folderPath))
                {
                    result.GetRealParent()._properties.Model.Folders.Add(folderPath);
                }
                result = folder;
            }

            if (result is FolderViewModel resultFolder)
            {
                // The system flag can only be added to the target folder here, never cleared, so
                // an existing system folder stays a system folder.
                resultFolder.SetIsSystem(resultFolder.IsSystem | isSystem);
            }

            return result;
        }

        private static FolderViewModel InitFolder(KeyValuePair<string, string> pair, BaseTreeViewModel parent)
        {
            // ItemKey is the stored path segment key, not the display name.
            var folder = new FolderViewModel(pair.Key, null, true);
            folder.Properties.InitName(pair.Value);
            // Handle receives no relative path, so the folder is placed by the parent's
            // GetActualParent from its type alone.
            Handle(null, parent, folder);
            return folder;
        }

        /// <summary>
        /// Resolves the container for a new item. When this item has type folders, the first one
        /// that supports all given types takes over, with or without a path. Otherwise a path is
        /// parsed and resolved segment by segment. With no path and no suitable type folder, the
        /// item goes directly here.
        /// </summary>
        private BaseTreeViewModel GetActualParent(string path, bool isSystem, params Type[] supportedViewModelTypes)
        {
            if (!string.IsNullOrEmpty(path) && _hasTypeFolders)
            {
                var typeFolder = Children.OfType<TypeFolderViewModel>()
                    .FirstOrDefault(tf => supportedViewModelTypes.All(t => tf.SupportedChildren.Contains(t)));
                if (typeFolder != null)
                {
                    return typeFolder.GetActualParent(path, isSystem, supportedViewModelTypes);
                }
            }
            if (!string.IsNullOrEmpty(path))
            {
                return GetActualParent(path.ParseRelativePath().ToArray(), isSystem);
            }
            if (!_hasTypeFolders)
            {
                return this;
            }

            //Если относительного пути нет, то необходимо попробовать добавить вложенный в одну из папок типов
            var typeFolder2 = Children.OfType<TypeFolderViewModel>()
                .FirstOrDefault(typeFolder => supportedViewModelTypes.All(t => typeFolder.SupportedChildren.Contains(t)));
            if (typeFolder2 == null)
            {
                return this;
            }

            return typeFolder2.GetActualParent(path, isSystem, supportedViewModelTypes);
        }

        /// <summary>
        /// Climbs past folders to the nearest non-folder item, which owns the model and its Folders
        /// list; an item that is not a folder returns itself.
        /// </summary>
        protected BaseTreeViewModel GetRealParent()
        {
            var parent = this;
            while (parent.IsFolder)
            {
                parent = parent.Parent;
            }
            return parent;
        }

        /// <summary>
        /// Помогает определить можно ли вообще перемещать элементы в этой модели. Нижние сработают только при true
        /// </summary>
        public virtual bool CanChildrenMove
        {
            get => true;
        }

        /// <summary>
        /// An item can move up only in a movable container, only when it is not a folder, and only
        /// when its model sits above index 0 in its model container. With 3 models, index 0 cannot
        /// move up and index 2 cannot move down.
        /// </summary>
        public virtual bool CanMoveUp(ITreeItemViewModel item)
        {
            if (!CanChildrenMove)
            {
                return false;
            }
            if (item is FolderViewModel)
            {
                return false;
            }
            var container = TryGetChildrenContainer(item.Properties?.Model?.GetType());
            return container != null && container.IndexOf(item.Properties.Model) > 0;
        }

        public virtual bool CanMoveDown(ITreeItemViewModel item)
        {
            if (!CanChildrenMove)
            {
                return false;
            }
            if (item is FolderViewModel)
            {
                return false;
            }
            var container = TryGetChildrenContainer(item.Properties?.Model?.GetType());
            return container != null && container.IndexOf(item.Properties.Model) < container.Count - 1;
        }

        /// <summary>
        /// Moves the item within the view-model collection; the resulting Move event then moves the
        /// models through Children_CollectionChanged.
        /// </summary>
        public virtual void MoveChild(ITreeItemViewModel startingModel, int shift)
        {
            var startInd = Children.IndexOf(startingModel);
            var endInd = startInd + shift;
            Children.Move(startInd, endInd);
        }

        /// <summary>
        /// Moves count models, starting at startingModel, by shift in the model container. A target
        /// index outside 0..Count-1 cancels the move without notice: shift +1 from the last of 3
        /// models gives index 3, and nothing happens.
        /// </summary>
        private void MoveChildren(ITreeItemModel startingModel, int shift, int count)
        {
            var container = GetChildrenContainer(startingModel.GetType());
            if (container == null)
            {
                return;
            }

            var startInd = container.IndexOf(startingModel);
            var endInd = startInd + shift;
            if (endInd < 0 || endInd > container.Count - 1)
            {
                return;
            }
            container.MoveItems(count, startInd, endInd);
            OnAfterMoveChildren(startingModel, shift, count);
        }

        protected internal virtual void OnAfterMoveChildren(ITreeItemModel startingModel, int shift, int count)
        {
        }

        /// <summary>
        /// Finds the nearest item of type T at or above this one and returns the model names of all
        /// its descendants; with no such item the result is empty.
        /// </summary>
        public virtual IEnumerable<string> GetAllScopeChildrenNames<T>()
        {
            var startToSearchModel = this;
            while (startToSearchModel != null)
            {
                if (startToSearchModel is T)
                {
                    break;
                }

                startToSearchModel = startToSearchModel.Parent;
            }

            if (startToSearchModel == null)
            {
                return Array.Empty<string>();
            }

            return startToSearchModel.Children.Recursive().Where(vm => vm.Model != null)
                .Select(vm => vm.Model.Name).ToArray();
        }

        private static bool IsPersistedTreeFolderName(string folderName)
        {
            return string.Equals(folderName, "System", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Compares paths ignoring case, separator style and leading or trailing separators, so
        /// "A\B/" matches "a/b". A null list or a blank path counts as not contained.
        /// </summary>
        private static bool FolderListContains(IList<string> folders, string folderPath)
        {
            if (folders == null || string.IsNullOrWhiteSpace(folderPath))
            {
                return false;
            }

            var normalizedPath = folderPath.Replace('\\', '/').Trim('/');
            foreach (var folder in folders)
            {
                if (string.Equals(folder?.Replace('\\', '/').Trim('/'), normalizedPath, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
