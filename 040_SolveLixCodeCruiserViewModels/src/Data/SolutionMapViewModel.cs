/*
 * Holds the root of the solution tree: it binds the open Solution's module as its only child,
 * follows selection changes made elsewhere, and exposes the add, remove, copy, cut, paste, move
 * and go-to commands the tree works through. Setting Solution builds the platform-specific
 * database managers, the data-type manager and the item manager from the module, and key lookups
 * go through that item manager. Every selection change runs through the SelectedItem setter, which
 * marks and expands ancestors, rebuilds the add-new list and context menu, re-queries command
 * availability and publishes the new selection. Copy and cut keep a snapshot of SelectedItems that
 * paste later moves or duplicates under the nearest ancestor of the selection that accepts them.
 */
using System.Windows.Input;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.AddChildren;
using SolveLix.ViewModels.TreeView.Context;
using SolveLix.ViewModels.TreeView.Properties;
using SolveLix.ViewModels.TreeView.ViewModelManager;
using SolveLix.ViewModels.TreeView.Folders;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace SolveLix.CodeCruiser.ViewModels.Data
{
    /// <summary>
    /// The tree root representation for the currently open
    /// <see cref="T:SolveLix.CodeCruiser.Data.Solution" />.
    ///
    /// <para>
    /// Design patterns applied:
    /// <list type="bullet">
    ///   <item><description><b>Composite</b> – it is itself an
    ///   <see cref="T:SolveLix.ViewModels.TreeView.ITreeItemViewModel" /> whose single child is the
    ///   <see cref="T:SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ModuleViewModel" />.</description></item>
    ///   <item><description><b>Facade</b> – it wraps the
    ///   <see cref="T:SolveLix.Database.Contracts.IDatabasePlatformManager" /> and type stack so the rest of
    ///   the ViewModel layer stays independent of the concrete database platform.</description></item>
    ///   <item><description><b>Observer</b> – it implements the solution/selection
    ///   observer contracts and reacts to solution lifecycle events.</description></item>
    /// </list>
    /// </para>
    /// </summary>
    [AsResolveFactoryService]
    public sealed class SolutionMapViewModel : BaseTreeViewModel, IDocumentMapViewModel,
        ISolutionObserver, ISelectedItemObserver, ITreeItemViewModelResolver
    {
   /// <summary>
   /// Used by DoRemoveChild to create a confirmation step that decides which of the selected items
   /// are actually removed.
   /// </summary>
   private readonly ITreeItemViewModelRemoveConfirmationServiceFactory _treeItemViewModelRemoveConfirmationServiceF;
      /// <summary>
      /// Backing field for Solution; its setter also rebuilds every manager derived from the
      /// solution.
      /// </summary>
      private Solution _solution;
        /// <summary>
        /// Single selected item; the SelectedItem setter keeps its IsSelected flag in step with
        /// this field.
        /// </summary>
        private ITreeItemViewModel _selectedItem;
        /// <summary>
        /// Stays null until AddNewItems is first read, so a visibility refresh before that point
        /// receives null.
        /// </summary>
        private List<AddNewByViewModelTypeViewModel> _addNewItems;
/// <summary>
/// Snapshot of SelectedItems taken by copy or cut; null means there is nothing to paste, and a
/// completed cut-paste sets it back to null.
/// </summary>
private ITreeItemViewModel[] _copiedItems;
        /// <summary>
        /// Starts as an empty list so bindings have a value before the first RefreshContextMenu.
        /// </summary>
        private IReadOnlyList<TreeContextCommandItem> _contextMenuItems = [];
        /// <summary>
        /// Multi-selection list, created on first access through SelectedItems.
        /// </summary>
        private ObservableCollection<ITreeItemViewModel> _selectedItems;

        /// <summary>
        /// Initializes the map with all services needed for command registration,
        /// database access and tree editing.
        /// </summary>
        public SolutionMapViewModel(ICommandFactory commandFactory, ITreeViewModelFactory treeFactory,
  IAddChildrenService addChildrenService, ISelectedItemService selectedItemService,
          IDatabasePlatformSwitcher databasePlatformSwitcher, IDatabaseViewModelSwitcher databaseViewModelSwitcher,
            ISolutionCleanupService cleanupService, ITreeItemViewModelManagerFactory treeItemViewModelManagerFactory,
                  AppOptions appSettingsService,
          ITreeItemViewModelRemoveConfirmationServiceFactory treeItemViewModelRemoveConfirmationServiceF,
    Lazy<ITreeContextMenuBuilder> treeContextMenuBuilder) : base(new DummyProperties())
        {
            _treeItemViewModelRemoveConfirmationServiceF = treeItemViewModelRemoveConfirmationServiceF;
 TreeContextMenuBuilder = treeContextMenuBuilder;
   // Commands are registered before the services below are assigned; this works because their
   // can-execute lambdas read those services only when evaluated, not at registration.
   RegisterCommands(commandFactory);
            Factory = treeFactory;
            AddChildrenService = addChildrenService;
      SelectedItemService = selectedItemService;
            DatabasePlatformSwitcher = databasePlatformSwitcher;
            DatabaseViewModelSwitcher = databaseViewModelSwitcher;
         TreeItemViewModelManagerFactory = treeItemViewModelManagerFactory;
     AppSettingsService= appSettingsService;
            // The maintenance service receives this map itself along with the cleanup service.
            MaintenanceService = new TreeModelMaintenanceService(this, cleanupService);
  
      }

        public ITreeViewModelFactory Factory { get; }
        private IAddChildrenService AddChildrenService { get; }

        private Lazy<ITreeContextMenuBuilder> TreeContextMenuBuilder { get; }

        private ISelectedItemService SelectedItemService { get; }

        private IDatabasePlatformSwitcher DatabasePlatformSwitcher { get; }

        private IDatabaseViewModelSwitcher DatabaseViewModelSwitcher { get; }

        private ITreeItemViewModelManagerFactory TreeItemViewModelManagerFactory { get; }
        private AppOptions AppSettingsService { get; }

        public ICustomCommand AddChildCommand { get; private set; }

        public ICustomCommand RemoveChildCommand { get; private set; }

        public ICustomCommand CopyItemCommand { get; private set; }

        public ICustomCommand CutItemCommand { get; private set; }

        public ICustomCommand PasteItemCommand { get; private set; }

        public ICustomCommand MoveUpCommand { get; private set; }

        public ICustomCommand MoveDownCommand { get; private set; }
        public ICustomCommand GotoCommand { get; private set; }
        public ITreeItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // The old item is unflagged first, so only the current item carries IsSelected
                // through this property, even when the same item is assigned again.
                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = false;
                }
                _selectedItem = value;
                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = true;
                    // Walks from the new item up to the root, telling each ancestor which child
                    // leads to the selection and expanding it so the selected item becomes visible
                    // in the tree.
                    ITreeItemViewModel child = _selectedItem;
                    ITreeItemViewModel parent = _selectedItem.Parent;
                    while (parent != null)
                    {
                        parent.ChildIsSelected(child);
                        parent.IsExpanded = true;
                        child = parent;
                        parent = parent.Parent;
                    }
                }
                // These refreshes read RealSelectedItem, so they must run after the field has been
                // replaced.
                RefreshAddNewItemsVisibility();
                RefreshContextMenu();
                OnPropertyChanged(nameof(SelectedItem));
                // CanAddItem and CanRemoveItem are computed from the selection, so their changes
                // are raised by name.
                OnPropertiesChanged("CanAddItem", "CanRemoveItem");

                // Copy, cut and paste availability depends on the selection, so their commands are
                // asked to re-query it.
                CopyItemCommand.RaiseCanExecuteChanged();
                CutItemCommand.RaiseCanExecuteChanged();
                PasteItemCommand.RaiseCanExecuteChanged();

                // Publishes the new selection with this map as the source so other observers can
                // follow it.
                SelectedItemService.ChangeSelectedItem(new SelectedItemEventArgs(SelectedItem, false, this));
            }
        }

        public IReadOnlyList<TreeContextCommandItem> ContextMenuItems => _contextMenuItems;

        /// <summary>
        /// The "add child" choices currently available for the selected item,
        /// evaluated lazily on first access and refreshed whenever the
        /// selection changes.
        /// </summary>
        public IEnumerable<AddNewViewModel> AddNewItems
        {
            get
            {
                if (_addNewItems == null)
                {
                    // Loaded once; later selection changes only refresh the visibility of the
                    // cached entries.
                    _addNewItems = AddChildrenService.GetAddNewItems();
                    RefreshAddNewItemsVisibility();
                }
                return _addNewItems;
            }
        }

        /// <summary>
        /// The selected item to act on, or the map itself when nothing is
        /// selected.
        /// </summary>
        private ITreeItemViewModel RealSelectedItem => SelectedItem ?? this;

        /// <summary>
        /// All selected items of a multi-selection, created on first access.
        /// </summary>
        public ObservableCollection<ITreeItemViewModel> SelectedItems => _selectedItems ??= new ObservableCollection<ITreeItemViewModel>();

        /// <summary>
        /// With nothing selected RealSelectedItem is this map, whose CanAddChild is false, so
        /// adding always needs a selected item.
        /// </summary>
        public bool CanAddItem => RealSelectedItem is { CanAddChild: true };

        /// <summary>
        /// Uses SelectedItem rather than RealSelectedItem, so the map itself is never offered for
        /// removal.
        /// </summary>
        public bool CanRemoveItem => SelectedItem is { CanRemove: true };

        /// <summary>
        /// An item without a parent cannot move; otherwise the parent decides whether its children
        /// may be reordered.
        /// </summary>
        public bool CanMoveItem => RealSelectedItem?.Parent != null && RealSelectedItem.Parent.CanChildrenMove;

        public bool CanMoveUpItem => CanMoveItem && RealSelectedItem.Parent.CanMoveUp(RealSelectedItem);

        public bool CanMoveDownItem => CanMoveItem && RealSelectedItem.Parent.CanMoveDown(RealSelectedItem);

        private bool CanCopyItem => SelectedItem is { CanCopy: true };

        private bool CanCutItem => SelectedItem is { CanCut: true };

        /// <summary>
        /// True when at least one copied item finds a paste parent; GetPasteParent returns null
        /// without a selection, so pasting also needs a selected item.
        /// </summary>
        private bool CanPasteItem => _copiedItems != null && _copiedItems.Any(i => GetPasteParent(i) != null);

        /// <summary>
        /// The open solution. Switching it recreates the platform-specific
        /// database/type stack and drops the managers of the previous solution.
        /// </summary>
        public Solution Solution
        {
            get => _solution;
            set
            {
                // Managers are cleared before the new solution is stored, so nothing keeps
                // managers of the previous solution; with a null solution they all stay null.
                DatabaseManager = null;
                DatabaseViewModelManager = null;
                DataTypeCollectionsManager = null;
                ItemsManager = null;
                _solution = value;
                // Children are refreshed before the module view model is looked up below.
                RefreshChildren();
                if (_solution != null)
                {
                    // The database platform comes from the module's default connection settings,
                    // and the view-model manager is then chosen for that same platform.
                    DatabaseManager = DatabasePlatformSwitcher.Get(_solution.Module.DefaultConnection.Settings.Platform);
                    DatabaseViewModelManager = DatabaseViewModelSwitcher.Get(DatabaseManager.Platform);
                    DataTypeCollectionsManager = new DataTypeCollectionsManager(_solution.Module.GetTypesManager());
                    ModuleViewModel module = Children.OfType<ModuleViewModel>().FirstOrDefault();
                    // The module tree layout is ensured before the item manager is created from
                    // the module.
                    module?.EnsureModuleTreeLayout();
                    // This manager backs Resolve(TreeItemKey) and ResolveDependencies; while it is
                    // null both return null.
                    ItemsManager = TreeItemViewModelManagerFactory.Create(module);
                }
            }
        }

        private TreeItemViewModelManager ItemsManager { get; set; }

        public IDatabasePlatformManager DatabaseManager { get; private set; }

        public IDatabaseViewModelManager DatabaseViewModelManager { get; private set; }

        public IDataTypeCollectionsManager DataTypeCollectionsManager { get; private set; }
        public ITreeModelMaintenanceService MaintenanceService { get; }

        /// <summary>
        /// Only module view models are accepted as children of this root.
        /// </summary>
        public override Type[] SupportedChildren => [typeof(ModuleViewModel)];

        public override bool CanAddChild => false;

        public override bool SupportFolders => false;

        public override bool IncludeToFullName => false;

        public override bool IsSystem => false;

        /// <summary>
        /// Resolves a relative tree path to the item it points at by walking
        /// the tree from the root. Items whose path part is skipped are
        /// searched through transparently.
        /// </summary>
        public ITreeItemViewModel Resolve(string path)
        {
            // Each parsed path part narrows the search to the children of the previous match; the
            // first part that matches nothing ends the walk and null is returned. For parts A and
            // B where A matches but B does not, the result is null, and a path with no parts also
            // yields null.
            IEnumerable<ITreeItemViewModel> children = Children;
            ITreeItemViewModel resolved = null;
            foreach (KeyValuePair<string, string> part in path.ParseRelativePath())
            {
                resolved = FindChildIncludingSkippedFolders(children, part);
                if (resolved == null)
                {
                    break;
                }
                children = resolved.Children;
            }
            return resolved;
        }

        /// <summary>
        /// Direct children are checked first; only when none matches does the search descend, depth
        /// first and in order, into children flagged IsTreePathSkipped, which may themselves
        /// contain skipped children. A path part can thus name an item nested in folders whose
        /// names are absent from the path.
        /// </summary>
        private static ITreeItemViewModel FindChildIncludingSkippedFolders(IEnumerable<ITreeItemViewModel> children,
                                                                           KeyValuePair<string, string> part)
        {
            ITreeItemViewModel match = children.FirstOrDefault(item => item.IsPathPart(part));
            if (match != null)
            {
                return match;
            }
            foreach (ITreeItemViewModel skippedFolder in children.Where(child => child.IsTreePathSkipped))
            {
                ITreeItemViewModel nested = FindChildIncludingSkippedFolders(skippedFolder.Children, part);
                if (nested != null)
                {
                    return nested;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the tree item view-model representing the given key.
        /// </summary>
        public ITreeItemViewModel Resolve(TreeItemKey key) => ItemsManager?.Resolve(key);

        /// <summary>
        /// Finds the dependencies item for the given key.
        /// </summary>
        /// <param name="key">Key of the item.</param>
        public IDependenciesItem ResolveDependencies(TreeItemKey key) => ItemsManager?.ResolveDependenciesItem(key);

        protected override IEnumerable<ITreeItemModel> GetModelChildren()
        {
            // Without a solution the root has no model children; otherwise the module is the only
            // one.
            if (Solution == null)
                yield break;
            yield return Solution.Module;
        }

        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            // Module children get a new, empty list container; all other types use the base
            // container.
            if (typeof(Module) == itemModelType)
            {
                return new AdvList<Module>(new List<Module>());
            }
            return base.GetChildrenContainer(itemModelType);
        }
        public override string DefaultIconName => "module";

        /// <summary>
        /// Read from the application options on each access.
        /// </summary>
        public bool EditSystemObjects => AppSettingsService.EditSystemObjects;

        public void RefreshAddNewItemsVisibility()
        {
            // Passes _addNewItems directly, so before AddNewItems is first read the service
            // receives null.
            AddChildrenService.RefreshVisibility(_addNewItems, RealSelectedItem);
        }

        /// <summary>
        /// Rebuilds the <see cref="ContextMenuItems" /> for the current selected
        /// item and reports the change.
        /// </summary>
        public void RefreshContextMenu()
        {
            // Reading AddNewItems forces the lazy load, so the refresh on the next line works on
            // the loaded list.
            _ = AddNewItems;
            RefreshAddNewItemsVisibility();
            TreeContextMenuRequest request = new()
            {
                SelectedItem = RealSelectedItem,
                DocumentMap = this
            };

            // The builder is created on first use through the Lazy wrapper, at the first context
            // menu build.
            _contextMenuItems = TreeContextMenuBuilder.Value.Build(request);
            OnPropertyChanged(nameof(ContextMenuItems));
        }

        private void RegisterCommands(ICommandFactory commandFactory)
        {
            AddChildCommand = commandFactory.CreateCommand<AddNewViewModel>("AddChild",
                DoAddChild,
                    _ => CanAddItem);
            RemoveChildCommand = commandFactory.CreateCommand("RemoveChild", DoRemoveChild,
                () => CanRemoveItem);
            CopyItemCommand = commandFactory.CreateCommand("CopyItem", DoCopyItem, () => CanCopyItem);
            CutItemCommand = commandFactory.CreateCommand("CutItem", DoCutItem,
                () => CanCutItem);
            PasteItemCommand = commandFactory.CreateCommand("PasteItem", DoPasteItem,
                () => CanPasteItem);
            MoveUpCommand = commandFactory.CreateCommand("MoveUp", DoMoveUpItem,
                () => CanMoveUpItem);
            MoveDownCommand = commandFactory.CreateCommand("MoveDown", DoMoveDownItem,
                () => CanMoveDownItem);
            // GoTo is enabled for any non-null item, independent of the current selection.
            GotoCommand = commandFactory.CreateCommand<ITreeItemViewModel>("GoTo", DoGoTo, item => item != null);
        }

        private void DoGoTo(ITreeItemViewModel obj)
        {
            // Selects the target item, or its nearest ancestor shown in the tree.
            SelectedItem = GetVisibleItem(obj);
        }
        private void DoAddChild(AddNewViewModel addItem)
        {
            // The child is created under the selection, or under the map when nothing is selected,
            // and is selected only when creation returned an item.
            ITreeItemViewModel newItem = addItem.CreateNewChild(RealSelectedItem);
            if (newItem != null)
            {
                SelectedItem = newItem;
            }
        }

        private void DoRemoveChild()
        {
            // Acts on the whole multi-selection; the confirmation may drop items, and an empty
            // result cancels the removal.
            ITreeItemViewModel[] items = SelectedItems.ToArray();
            items = this._treeItemViewModelRemoveConfirmationServiceF.Create().Confirm(items).ToArray();
            if (items.Length == 0)
            {
                return;
            }

            // Items without a parent are skipped; afterwards the selection moves to the parent of
            // the last item removed, or to null when none was removed.
            ITreeItemViewModel parent = null;
            foreach (ITreeItemViewModel item in items)
            {
                if (item?.Parent != null)
                {
                    parent = item.Parent;
                    parent.RemoveChild(item);
                }
            }
            SelectedItem = parent;
        }

        private void DoCopyItem()
        {
            // Clears cut marks on the previous snapshot before it is replaced; the second call
            // clears them on the new snapshot as well.
            SetIsCutted(false);
            _copiedItems = SelectedItems.ToArray();
            SetIsCutted(false);
        }

        private void DoCutItem()
        {
            // Unmarks the previous snapshot, then marks the new one so DoPasteItem knows to move
            // rather than duplicate.
            SetIsCutted(false);
            _copiedItems = SelectedItems.ToArray();
            SetIsCutted(true);
        }

        private void SetIsCutted(bool value)
        {
            if (_copiedItems != null)
            {
                foreach (ITreeItemViewModel copiedItem in _copiedItems)
                {
                    copiedItem.IsCutted = value;
                }
            }
        }

        private void DoPasteItem()
        {
            ITreeItemViewModel[] items = _copiedItems;
            if (items.Length == 0)
            {
                return;
            }

            // The first item's IsCutted decides the mode for the whole batch.
            if (items[0].IsCutted)
            {
                foreach (ITreeItemViewModel copiedItem in items)
                {
                    // Each cut item moves under its own paste parent and is skipped when none
                    // exists; clearing the snapshot afterwards makes CanPasteItem false until the
                    // next copy or cut.
                    GetPasteParent(copiedItem)?.MoveTo(copiedItem);
                    copiedItem.IsCutted = false;
                }
                _copiedItems = null;
            }
            else
            {
                // The copy loop stops at the first item that cannot be copied or has no paste
                // parent, so later items are not pasted either: with three items where the second
                // has no parent, only the first is pasted.
                List<ITreeItemViewModel> pasted = new(items.Length);
                foreach (ITreeItemViewModel copiedItem in items)
                {
                    if (copiedItem is not { CanCopy: true })
                    {
                        break;
                    }
                    ITreeItemViewModel parent = GetPasteParent(copiedItem);
                    if (parent == null)
                    {
                        break;
                    }
                    ITreeItemModel copy = copiedItem.CopyModel(parent);
                    copy.Name = copy.Name;
                    // Clearing RelativeTreePath keeps the copy from carrying the source item's
                    // tree path into its new parent.
                    copy.RelativeTreePath = null;
                    ITreeItemViewModel newChild = parent.AddChild(copy);
                    if (newChild != null)
                    {
                        pasted.Add(newChild);
                    }
                }
                items = pasted.ToArray();
            }

            // The moved or newly added items become the multi-selection, and the first of them
            // becomes SelectedItem.
            SelectedItems.Clear();
            if (items.Length > 0)
            {
                SelectedItems.AddRange(items);
                SelectedItem = items[0];
            }
        }

        /// <summary>
        /// Finds the closest ancestor (or the selection itself) that can
        /// accept copies of the given item type. Returns <c>null</c> when the
        /// item type is not supported at the selection.
        /// </summary>
        private ITreeItemViewModel GetPasteParent(ITreeItemViewModel item)
        {
            // Without a selection there is no target to paste into.
            if (item == null || SelectedItem == null)
            {
                return null;
            }
            // A folder needs every type it can hold to be accepted by the target, any other item
            // only its own type. Starting at the selection, the first ancestor accepting all of
            // them wins: copying a folder that holds X and Y skips a selected node supporting only
            // X and picks its parent supporting both. A folder with no supported types matches the
            // selection itself.
            Type[] supportedTypes = item.IsFolder ? item.SupportedChildren : [item.GetType()];
            ITreeItemViewModel parent = SelectedItem;
            while (parent != null)
            {
                if (supportedTypes.All(t => parent.SupportedChildren.Contains(t)))
                {
                    break;
                }
                parent = parent.Parent;
            }
            return parent;
        }

        private void DoMoveUpItem()
        {
            ITreeItemViewModel item = RealSelectedItem;
            // Asks the parent to move the item by an offset of -1, then reassigns the selection so
            // flags, menus and command states are refreshed after the reorder.
            RealSelectedItem.Parent.MoveChild(item, -1);
            SelectedItem = item;
        }

        private void DoMoveDownItem()
        {
            ITreeItemViewModel item = RealSelectedItem;
            // Same as moving up, with an offset of +1.
            RealSelectedItem.Parent.MoveChild(item, 1);
            SelectedItem = item;
        }

        /// <summary>
        /// Reacts to a solution lifecycle update: a light module refresh swaps
        /// in the new module and reselects its counterpart, everything else
        /// rebinds the whole solution subtree.
        /// </summary>
        void ISolutionObserver.UpdateSolution(IViewModelSolutionServiceContext context)
        {
            // The light path runs only when the update carries the very solution object already
            // open; any other update rebinds everything through the Solution setter.
            if (context.UpdateKind == SolutionUpdateKind.LightModuleRefresh && ReferenceEquals(context.Value, _solution)
                                                                            && _solution != null)
            {
                ModuleViewModel module = Children.OfType<ModuleViewModel>().FirstOrDefault();
                // The module view model is updated in place, then the type and item managers are
                // rebuilt so key lookups use the new module.
                module?.ApplyModuleLightweight(context.Value.Module);
                DataTypeCollectionsManager = new DataTypeCollectionsManager(_solution.Module.GetTypesManager());
                if (module != null)
                {
                    ItemsManager = TreeItemViewModelManagerFactory.Create(module);
                }
                // The selection is recovered by its tree path; when the path is empty or no longer
                // resolves, the previous item is kept.
                string path = SelectedItem?.GetTreePath();
                ITreeItemViewModel counterpart = string.IsNullOrWhiteSpace(path)
                    ? SelectedItem
                    : Resolve(path) ?? SelectedItem;
                if (counterpart != null)
                {
                    // A different object goes through the setter; the same object is only
                    // re-published, here with a null source instead of this map.
                    if (!ReferenceEquals(SelectedItem, counterpart))
                    {
                        SelectedItem = counterpart;
                    }
                    else
                    {
                        SelectedItemService.ChangeSelectedItem(new SelectedItemEventArgs(
                            counterpart, false, null));
                    }
                }
            }
            else
            {
                Solution = context.Value;
            }
        }

        void ISolutionObserver.SaveSolutionLayout(SolutionLayoutSettings settings)
        {
            // Without a selection the stored path is left unchanged.
            if (SelectedItem != null)
            {
                settings.SelectedItemPath = SelectedItem.GetTreePath();
            }
        }

        void ISolutionObserver.RestoreSolutionLayout(ITreeItemViewModelResolver solutionMap,
        SolutionLayoutSettings settings)
        {
            // Resolves through the supplied resolver; a null result clears the selection.
            SelectedItem = solutionMap.Resolve(settings.SelectedItemPath);
        }

        /// <summary>
        /// Selects the item selected elsewhere, or its nearest ancestor that is
        /// shown in the tree.
        /// </summary>
        void ISelectedItemObserver.ChangeSelectedItem(SelectedItemEventArgs args)
        {
            SelectedItem = GetVisibleItem(args.Item);
        }

        /// <summary>
        /// Active document holders are returned as they are; otherwise the walk climbs until an
        /// item is listed among its parent's visible or full children, and an item without a parent
        /// is returned as is.
        /// </summary>
        private static ITreeItemViewModel GetVisibleItem(ITreeItemViewModel item)
        {
            if (item == null)
            {
                return null;
            }

            if (item is IDocumentAreaHolderTreeItemViewModel { IsActive: true })
            {
                return item;
            }

            ITreeItemViewModel result = item;
            while (result.Parent != null)
            {
                if (result.Parent.VisibleChildren.Contains(result) || result.Parent.Children.Contains(result))
                {
                    break;
                }

                result = result.Parent;
            }

            return result;
        }

        /// <summary>
        /// Checks whether the given model is currently part of the data root,
        /// resolved by its tree key.
        /// </summary>
        public bool Exists(ITreeItemModel model)
        {
            // Null models are never part of the tree; other models are looked up by key, so the
            // result is also false while no solution is open and the item manager is null.
            if (model == null)
            {
                return false;
            }

            return Resolve(model.TreeKey) != null;
        }

        public bool ApplyChanges(MaintainceResults changes)
        {
            // Reports success without inspecting the given changes.
            return true;
        }

        /// <summary>
        /// Display names come from the localized resources.
        /// </summary>
        public override string TypeName => Resources.SolutionTypeName;
        public override string TypePluralName => Resources.SolutionTypePluralName;
    }
}
