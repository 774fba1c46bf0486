/*
 * Presents a block region in the tree as two type folders. One folder mirrors the properties of
 * the attached screen block; the other holds the region's actions, which are its only model
 * children. The field folder is filled from the screen block view model and kept in step through
 * that block's Children change notifications, which RefreshScreenBlockModel subscribes to.
 * Property moves go to the screen block, whose order the folder follows. Both folders exist only
 * once GetTypeFolders has been enumerated. Without a screen block, ScreenBlockViewModel returns a
 * new empty-content view model on each read, and FullDisplayName gives "Orders()" rather than
 * "Orders(Customers)".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Common;
using SolveLix.Common.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Folders;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    /// <summary>
    /// View model for the BlockRegion class.
    /// </summary>
    [AddNew(typeof (Resources), "BlockRegion", NameSuffix = "NewBlockRegion", IconFileName = "block-region")]
    public sealed class BlockRegionViewModel : ScreenItemViewModel<BlockRegion, BlockRegionProperties>
    {
        /// <summary>
        /// Caption of the decorator that GetEditProperties builds for the attached screen block's
        /// properties.
        /// </summary>
        private static readonly StringResource ScreenBlockProperties = new StringResource(typeof(Resources), "BlockRegion_ScreenBlockProperties");
        /// <summary>
        /// Read on every GetEditProperties call to decide whether the inherited edit properties are
        /// included, which happens only in debug mode.
        /// </summary>
        private readonly ISettingsService _settingsService;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model">Model of the view model.</param>
        /// <param name="addChildrenService">The service to subscribe to the AddChildren event to.</param>
        /// <param name="actionTypeFolderAreaViewModelFactory">The action type folder area view model factory</param>
        /// <param name="settingsService">The settings service</param>
        public BlockRegionViewModel(BlockRegion model, IAddChildrenService addChildrenService, IActionTypeFolderAreaViewModelFactory actionTypeFolderAreaViewModelFactory, ISettingsService settingsService)
            : base(model, VisibleChildrenFilter)
        {
            _settingsService = settingsService;
            AddChildrenService = addChildrenService;
            ActionTypeFolderAreaViewModelFactory = actionTypeFolderAreaViewModelFactory;
        }

        /// <summary>
        /// Passed to the base as the visible-children filter: any child that is a screen block view
        /// model is hidden, and every other child is shown.
        /// </summary>
        private static bool VisibleChildrenFilter(ITreeItemViewModel model) => model is not IScreenBlockViewModel;

        /// <summary>
        /// Handed to the actions folder that GetTypeFolders creates.
        /// </summary>
        private IActionTypeFolderAreaViewModelFactory ActionTypeFolderAreaViewModelFactory { get; set; }

        internal IAddChildrenService AddChildrenService { get; set; }

        /// <inheritdoc />
        public override string DefaultIconName => "block-region";

        /// <summary>
        /// The screen block applied to this block region, <see cref="BlockRegionEmptyContentViewModel"/> is set if none is set.
        /// </summary>
        public object ScreenBlockViewModel => (object)Properties.ScreenBlockViewModel ?? new BlockRegionEmptyContentViewModel();

        /// <inheritdoc />
        public string FullDisplayName => $"{Properties.Name}({Model.ScreenBlock?.DataSource.Name})";

        /// <summary>
        /// The screen block properties folder that holds all the properties.
        /// </summary>
        public TypeFolderViewModel FieldsFolder { get; private set; }

        /// <summary>
        /// The screen block actions folder that holds all the actions.
        /// </summary>
        public TypeFolderViewModel ActionsFolder { get; private set; }

        /// <inheritdoc />
        public override bool IncludeToFullName => true;

        /// <inheritdoc />
        protected override Type[] GetSupportedChildren()
        {
            // Property rows and every action kind are accepted as children; these are the same
            // types that GetTypeFolders gives to the two folders.
            return new[]
            {
                typeof(BlockRegionPropertyViewModel), typeof(WizardActionViewModel), typeof(DeleteEntityActionViewModel),
                typeof(ChangeStatusActionViewModel), typeof(RefreshActionViewModel), typeof(OpenReportsActionViewModel),
                typeof(ReportActionViewModel), typeof(CustomServerActionViewModel), typeof(CustomClientActionViewModel)
            };
        }

        /// <inheritdoc />
        protected override bool CalcIsHighlightedFromChildren()
        {
            // The region counts as highlighted as soon as any direct child is selected;
            // RecalcHighlight is how bindings are told to read this again.
            return Children.Any(child => child.IsSelected);
        }

        /// <inheritdoc />
        protected override IEnumerable<TypeFolderViewModel> GetTypeFolders()
        {
            // The assignments run only as the sequence is consumed, so FieldsFolder stays null
            // until the first item is pulled and ActionsFolder stays null until the second.
            yield return FieldsFolder = new BlockRegionFieldsFolderViewModel("b3675927320b4a2cadeaf3056ceb4795", typeof(Resources), "ScreenBlockPropertyFolder", typeof(BlockRegionPropertyViewModel));
            yield return ActionsFolder = new ActionTypeFolderViewModel(ActionTypeFolderAreaViewModelFactory, "c2be26dadc30457a9400f24e4298e82f", typeof(Resources), "ActionsFolder",
                typeof(WizardActionViewModel), typeof(DeleteEntityActionViewModel), typeof(ChangeStatusActionViewModel),
                typeof(RefreshActionViewModel), typeof(OpenReportsActionViewModel), typeof(ReportActionViewModel), typeof(CustomServerActionViewModel), typeof(CustomClientActionViewModel), typeof(CustomServerActionViewModel));
        }

        /// <summary>
        /// Returns the screen block properties in the order in which they are actually stored in the screen block.
        /// </summary>
        /// <returns>An enumeration of properties (typed as <see cref="IScreenBlockPropertyViewModel"/>.</returns>
        public IEnumerable<IScreenBlockPropertyViewModel> GetScreenBlockProperties()
        {
            // Before GetTypeFolders has run the folder is null and an empty sequence is returned;
            // afterwards the query is lazy and reflects the folder's contents at enumeration time.
            if (FieldsFolder != null) return (FieldsFolder.Children.OfType<IScreenBlockPropertyViewModel>());
            return Array.Empty<IScreenBlockPropertyViewModel>();
        }

        /// <summary>
        /// Returns the block actions in the order in which they are held in the actions folder.
        /// </summary>
        /// <returns>An enumeration of actions (typed as <see cref="IActionViewModel"/>.</returns>
        public IEnumerable<IActionViewModel> GetActions()
        {
            // Same null guard as GetScreenBlockProperties, yielding nothing until the actions
            // folder exists.
            if (ActionsFolder != null) return (ActionsFolder.Children.OfType<IActionViewModel>());
            return Array.Empty<IActionViewModel>();
        }

        /// <summary>
        /// Re-assigns the highlight status to all relevant icons of the view model.
        /// </summary>
        public void RecalcHighlight()
        {
            // Only raises the change notification, so bound views read IsHighlighted again.
            OnPropertyChanged(nameof(IsHighlighted));
        }

        /// <summary>
        /// Must be called when <see cref="BlockRegion.ScreenBlock"/> is replaced on the <see cref="Model"/> - refreshes the properties from the new model.
        /// </summary>
        public void RefreshScreenBlockModel(IScreenBlockViewModel oldValue = null)
        {
            // The icon follows the new screen block's default icon, or falls back to the region
            // default when no block is set.
            RefreshIcon();
            // Needs FieldsFolder, so GetTypeFolders must have been enumerated first; the folder is
            // rebuilt from scratch rather than diffed.
            FieldsFolder.Children.Clear();
            //Unsubscribe changes
            if (oldValue != null) oldValue.Children.CollectionChanged -= ScreenBlockChildren_CollectionChanged;
            if (Properties.ScreenBlockViewModel != null)
            {
                // The subscription keeps the folder in step with later additions, removals and
                // moves in the new block. The previous block is detached above only when it is
                // passed in as oldValue.
                Properties.ScreenBlockViewModel.Children.CollectionChanged += ScreenBlockChildren_CollectionChanged;
                //Populations
                FieldsFolder.Children.AddRange(Properties.ScreenBlockViewModel.Children.OfType<IScreenBlockPropertyViewModel>().Select(p => CreateChild(FieldsFolder, p)));
            }

            // Wizard inputs and region references on the owning screen are refreshed only when an
            // old block is given, not on a first binding.
            if (oldValue != null)
            {
                RefreshWizardInputs();
                ClearBlockRegionReferences();
            }

            // Bindings to ScreenBlockViewModel read it again, picking up either the new block or a
            // fresh empty-content placeholder.
            OnPropertiesChanged(nameof(ScreenBlockViewModel));
        }

        
        /// <summary>
        /// Mirrors the screen block's Children changes into FieldsFolder by index. This assumes the
        /// folder holds one row per block child, at the same position.
        /// </summary>
        private void ScreenBlockChildren_CollectionChanged(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case global::System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Items are inserted from the block's starting index onward; for example, two
                    // items added at index 3 become rows 3 and 4.
                    var insertIndex = e.NewStartingIndex;
                    foreach (var newItem in e.NewItems)
                        FieldsFolder.Children.Insert(insertIndex++, CreateChild(FieldsFolder, (IScreenBlockPropertyViewModel)newItem));
                    break;
                case global::System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach (var newItem in e.OldItems)
                    {
                        // A row is matched to a removed block property by reference equality, and
                        // a removed item that has no row is skipped.
                        var removingChildVm = FieldsFolder.Children.OfType<BlockRegionPropertyViewModel>().FirstOrDefault(child => child.ScreenBlockProperty == newItem);
                        if (removingChildVm != null)
                            FieldsFolder.Children.Remove(removingChildVm);
                    }
                    break;
                case global::System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    // The indexes come straight from the block's collection, so the move lands
                    // correctly only while both lists line up one to one.
                    FieldsFolder.Children.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case global::System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // A reset clears the rows without refilling them; rows return only through
                    // later Add events or RefreshScreenBlockModel.
                    FieldsFolder.Children.Clear();
                    break;
                default:
                    // Replace, the one action of the standard enum that is not handled above, ends
                    // here and throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Each row wraps one block property, with the given folder as its parent.
        /// </summary>
        private static BlockRegionPropertyViewModel CreateChild(BaseTreeViewModel parent, IScreenBlockPropertyViewModel p)
        {
            return new BlockRegionPropertyViewModel(parent, p);
        }
        
        /// <summary>
        /// Fetches a property view model for the given block property.
        /// </summary>
        /// <param name="blockProperty">The block property to find the view model for.</param>
        /// <returns>The view model for the given block property or null if not found.</returns>
        public BlockRegionPropertyViewModel GetPropertyViewModel(IScreenBlockPropertyViewModel blockProperty)
        {
            // Searches the whole subtree, not just the fields folder, and returns the first row
            // whose wrapped property is the same instance.
            return Children.Recursive().OfType<BlockRegionPropertyViewModel>().FirstOrDefault(p => p.ScreenBlockProperty == blockProperty);
        }

        /// <inheritdoc />
        public override void RefreshIcon()
        {
            if (Properties.ScreenBlockViewModel != null)
            {
                // Uses the block's default icon name, not its current IconName.
                IconName = ((BaseTreeViewModel)Properties.ScreenBlockViewModel).DefaultIconName;
            }
            else
            {
                RestoreDefaultIcon();
            }
        }

        /// <inheritdoc />
        protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Actions;

        /// <inheritdoc />
        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            // Property models live in the screen block, so their container comes from the block
            // view model. The result is null when there is no block or the block is not a
            // BaseTreeViewModel.
            if (typeof(IScreenBlockProperty).IsAssignableFrom(itemModelType))
            {
                return ((Properties.ScreenBlockViewModel as BaseTreeViewModel)?.GetChildrenContainer(itemModelType));
            }
            if (typeof(IAction).IsAssignableFrom(itemModelType))
            {
                // Actions are stored on the region model itself.
                return Model.Actions;
            }

            // Any other model type has no container here.
            return null;
        }

        /// <inheritdoc />
        public override void MoveChild(ITreeItemViewModel startingModel, int shift)
        {
            if (startingModel is BlockRegionPropertyViewModel blockRegionPropertyViewModel)
            {
                // A property row is moved by moving its underlying property within the screen
                // block, and the rows follow through the block's collection notifications. This
                // branch expects a screen block to be set.
                var property = blockRegionPropertyViewModel.ScreenBlockProperty;
                Properties.ScreenBlockViewModel.MoveChild(property, shift);
            }
            else
            {
                // Actions and any other children move through the base behaviour.
                base.MoveChild(startingModel, shift);
            }
        }


        internal void RefreshWizardInputs()
        {
            // Finds the nearest ScreenViewModel starting from Parent and hands it the region model
            // for refreshing block wizard inputs.
            var owner = Parent.GetParent<ScreenViewModel>();
            owner.RefreshBlockWizardInputs(Model);
        }

        internal void ClearBlockRegionReferences()
        {
            // Same lookup as RefreshWizardInputs; the owning screen is asked to clear its block
            // region references to this model.
            var owner = Parent.GetParent<ScreenViewModel>();
            owner.ClearBlockRegionReferences(Model);
        }

        /// <inheritdoc />
        public override IEnumerable<IPropertiesDecorator> GetEditProperties()
        {
            // The decorator's content is a delegate, so the block's Properties are read when the
            // decorator asks for them, not when it is built. Its icon falls back to
            // "screen-block".
            var screenBlockDecorator = new PropertiesDecorator(ScreenBlockProperties,
                Properties.ScreenBlockViewModel?.IconName ?? "screen-block", bottomGlyphIconName: null, content: () => Properties.ScreenBlockViewModel?.Properties);
            // With a block, its decorator comes first and the debug-only inherited properties
            // follow. Without a block, the order is reversed, so the empty block decorator ends
            // the list.
            if (Properties.ScreenBlockViewModel != null)
            {
                yield return screenBlockDecorator;
            }
            if (_settingsService.Common.DebugMode)
            {
                foreach (var prop in base.GetEditProperties()) yield return prop;
            }

            if (Properties.ScreenBlockViewModel == null) yield return screenBlockDecorator;
        }

        /// <inheritdoc />
        protected override void OnAfterMoveChildren(ITreeItemModel startingModel, int shift, int count)
        {
            base.OnAfterMoveChildren(startingModel, shift, count);
            // The base runs first. Then, when the moved model is a screen block property and the
            // block has fields, the block raises its field-position change.
            if (startingModel is IScreenBlockProperty)
            {
                if (Properties.ScreenBlockViewModel is IScreenBlockWithFieldsViewModel child)
                    child.RaiseFieldsPositionChange();
            }
        }

        /// <inheritdoc />
        public override string TypeName => Resources.BlockRegionTypeName;

        /// <inheritdoc />
        public override string TypePluralName => Resources.BlockRegionTypePluralName;
    }
}
