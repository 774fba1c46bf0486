/*
 * Presents a screen in the tree as a container of layout items, and builds its three editor tabs
 * (presentation, parameters and block relations) only when the Tabs property is first read. The
 * block region view models under the screen feed the block-relation tab. When a screen item is
 * added, wizard-capable regions are picked out. When one is removed, the relations that point at
 * its region are dropped from the tab. Creating or deleting a relation adds or removes its
 * wizard-default inputs on the relation's source block.
 */
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Relations;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Resources;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Tabs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    [AddNew(typeof(Resources), "Screen", NameSuffix = "NewScreen", IconFileName = "screen")]
    public sealed class ScreenViewModel
        : ScreenContentContainerItemViewModel<Screen, ScreenViewModel, ScreenProperties>, IDocumentAreaHolderTreeItemViewModel
    {
        private readonly ISettingsService _settingsService;
        /// <summary>
        /// Starts null. The constructor's RefreshContent call always replaces it with a fresh Lazy,
        /// so Tabs never reads a null field.
        /// </summary>
        private Lazy<TabsContentViewModel> _tabs;
        private readonly DocumentAreaViewModel _documentAreaViewModel;

        public ScreenViewModel(Screen model, IScreenTabViewModelFactory tabsFactory, ISettingsService settingsService)
            : base(model)
        {
            _settingsService = settingsService;
            TabsFactory = tabsFactory;
            _documentAreaViewModel = new DocumentAreaViewModel();
            // The document area is initialised with this screen before any tab content exists,
            // because the tab factory passes this same area to TabsContentViewModel.
            _documentAreaViewModel.Init(this);
            RefreshContent();
        }

        private IScreenTabViewModelFactory TabsFactory { get; set; }

        /// <summary>
        /// If the current Lazy has not produced its value yet, nothing has been built, so there is
        /// nothing stale to replace and the method returns. Otherwise a new Lazy is installed and a
        /// change notification for Tabs is raised, so bindings read Tabs again and that read
        /// rebuilds the tabs.
        /// </summary>
        public void RefreshContent()
        {
            if (_tabs != null && !_tabs.IsValueCreated)
                return;

            _tabs = new Lazy<TabsContentViewModel>(() =>
            {
                var tabs = new TabsContentViewModel(_documentAreaViewModel, this);
                // The tab properties are assigned only inside this factory, so PresentationTab,
                // ParametersTab and BlockRelationsTab stay null until Tabs is first read. The
                // presentation tab is the only one given the extra always-true delegate.
                PresentationTab = tabs.AddTab(TabCaptions.Presentation.GetLocalization(), TabsFactory.CreatePresentation(this), _ => true);
                ParametersTab = tabs.AddTab(TabCaptions.Parameters.GetLocalization(), TabsFactory.CreateParameters(this));
                ParametersTab.IsVisible = true;
                BlockRelationsTab = tabs.AddTab(TabCaptions.BlockRelations.GetLocalization(), TabsFactory.CreateBlockRelations(this));
                // InitTabs runs once, after all three tabs have been added.
                tabs.InitTabs();

                return tabs;
            });
            OnPropertyChanged(nameof(Tabs));
        }

        public TabsContentViewModel Tabs => _tabs.Value;
        private TabContentViewModel<PresentationScreenTabViewModel> PresentationTab { get; set; }
        private TabContentViewModel<ParametersScreenTabViewModel> ParametersTab { get; set; }
        private TabContentViewModel<BlockRelationsScreenTabViewModel> BlockRelationsTab { get; set; }

        public override string DefaultIconName => "screen";
        public bool IsActive => true;
        public override bool IncludeToFullName => true;
        public IDocumentAreaViewModel Area => _documentAreaViewModel;

        #region Blocks and blocks region

        public IEnumerable<BlockRegionViewModel> GetBlockRegions()
        {
            return FindChildren<BlockRegionViewModel>(null, true, false);
        }

        public IEnumerable<BlockRegionViewModel> GetBlockRegionsWithWizards()
        {
            // The property pattern is false when ScreenBlock is null, so regions without a block
            // are left out along with blocks that do not support wizards.
            return GetBlockRegions().Where(region => region.Model.ScreenBlock is { SupportWizard: true });
        }

        #endregion

        #region Tab block relations

        public void AddInput(BlockRegionViewModel blockRegion, IInput input)
        {
        }

        /// <summary>
        /// The child view model returned by AddChild is cast to ScreenBlockRelationViewModel, and a
        /// different type throws InvalidCastException. Wizard defaults are then derived from the
        /// new relation's field pairs.
        /// </summary>
        public ScreenBlockRelationViewModel Add(ScreenBlockRelation relation)
        {
            var relationViewModel = (ScreenBlockRelationViewModel)AddChild(relation);
            AddWizardDefaults(relationViewModel);

            return relationViewModel;
        }

        #endregion

        public void DeleteInput(IInput input)
        {
        }

        public override bool CanCopy => true;

        public override ITreeItemModel CopyModel(ITreeItemViewModel parent)
        {
            return Model.Clone();
        }

        public override void RefreshBottomGlyph()
        {
            // Sets the "excluded" glyph when the model is excluded from export and clears the
            // glyph otherwise. The parent screen group is then asked to refresh its own glyph
            // after this one changes.
            if (Model.ExcludeFromExport)
                BottomGlyphIconName = "excluded";
            else
                ClearBottomGlyph();
            GetParent<ScreenGroupViewModel>().RefreshBottomGlyph();
        }

        public void DeleteInputs(BlockRegion blockRegion, Func<IInput, bool> predicate)
        {
        }

        public void DeleteInput(ITypedMember model)
        {
        }

        public void AddParameterInput(ITreeItemTypeDefinition primaryEntity, WizardParameter input)
        {
        }

        /// <summary>
        /// Returns early when the tabs were never built, because no relation view models exist to
        /// clean up in that case. Otherwise it removes every relation whose Parent or Child end is
        /// the given region.
        /// </summary>
        internal void ClearBlockRegionReferences(BlockRegion blockRegion)
        {
            if (_tabs?.IsValueCreated != true || BlockRelationsTab?.Content?.AllItems == null)
                return;

            // The matches are copied into an array first, so the removal loop does not change the
            // collection it is iterating.
            var relationsForRemove = BlockRelationsTab.Content.AllItems.Where(relation => relation?.Model != null && (relation.Model.Parent == blockRegion || relation.Model.Child == blockRegion)).ToArray();
            foreach (var relation in relationsForRemove)
            {
                BlockRelationsTab.Content.AllItems.Remove(relation);
            }
        }

        internal void RefreshBlockWizardInputs(BlockRegion blockRegion)
        {
        }

        /// <summary>
        /// The item itself is handled only if it is a BlockRegionViewModel; for any other type the
        /// cast yields null and HandleAddRegion returns. Block regions found below the item are
        /// handled next.
        /// </summary>
        internal void HandleAddScreenItem(IScreenItemViewModel model)
        {
            HandleAddRegion(model as BlockRegionViewModel);
            foreach (var region in model.FindChildren<BlockRegionViewModel>(null, false, false))
            {
                HandleAddRegion(region);
            }
        }

        private void HandleAddRegion(BlockRegionViewModel item)
        {
            if (item is null)
                return;

            var region = item.Model;
            // A region is passed on only when its block supports wizards and already has a data
            // source.
            if (region.ScreenBlock is { SupportWizard: true, DataSource: not null })
            {
                RefreshBlockWizardInputs(item.Model);
            }
        }

        internal void HandleRemoveScreenItem(IScreenItemViewModel model)
        {
            HandleRemoveRegion(model as BlockRegionViewModel);
            // Removal searches children with the second argument set to true, while the add path
            // above passes false.
            foreach (var region in model.FindChildren<BlockRegionViewModel>(null, true, false))
            {
                HandleRemoveRegion(region);
            }
        }

        private void HandleRemoveRegion(BlockRegionViewModel blockRegionViewModel)
        {
            if (blockRegionViewModel is null)
                return;

            ClearBlockRegionReferences(blockRegionViewModel.Model);
        }

        /// <summary>
        /// For each field pair in the relation, the child's primary-entity field with the same name
        /// as the pair's child field is looked up, and pairs with no match are skipped. For
        /// example, a pair whose child field is "CustomerId" yields one wizard-default input only
        /// if the child's primary entity has a field named "CustomerId". The chain
        /// Child.ScreenBlock.DataSource.PrimaryEntity must be non-null, or the lookup throws.
        /// </summary>
        public void AddWizardDefaults(ScreenBlockRelationViewModel viewModel)
        {
            var relation = viewModel.Model;
            foreach (var field in relation.Fields)
            {
                var childPrimaryEntityField = relation.Child.ScreenBlock.DataSource.PrimaryEntity.Fields.FirstOrDefault(f => f.Name == field.ChildField.Name);
                if (childPrimaryEntityField is not null)
                {
                    // The input member targets the child field and carries link type
                    // WizardDefault. Its value links to the parent region's field, so the child
                    // block is defaulted from the parent block.
                    var input = new Input(new PropertyInputMember(childPrimaryEntityField, LinkType.WizardDefault), new RegionLinkInputValue(relation.Parent, field.ParentField), true);
                    AddInput(viewModel.Properties.FromBlock, input);
                }
            }
        }

        public void RemoveWizardDefaults(ScreenBlockRelationViewModel viewModel)
        {
            if (viewModel.Properties.FromBlock != null)
            {
                // The predicate matches only members of type WizardDefault, the kind
                // AddWizardDefaults creates. No deletion is requested when the relation has no
                // source block.
                DeleteInputs(viewModel.Properties.FromBlock.Model, input => input.Member.Type == LinkType.WizardDefault);
            }
        }

        protected override void ReplaceTreeModelCore(ITreeItemModel model)
        {
            // A Screen instance that differs from the current model is swapped in, and the tab
            // content is rebound from the new model. Any other model, including the same screen,
            // goes only through the base replacement.
            if (model is Screen screen && Model != screen)
            {
                base.ReplaceTreeModelCore(screen);
                RebindContentFromModel(this);
                return;
            }

            base.ReplaceTreeModelCore(model);
        }

        /// <summary>
        /// Each caption's resource key is its field name, taken with nameof, so renaming a field
        /// changes which resource string is looked up.
        /// </summary>
        private static class TabCaptions
        {
            public static readonly StringResource Presentation = new(typeof(Resources), nameof(Presentation));
            public static readonly StringResource Parameters = new(typeof(Resources), nameof(Parameters));
            public static readonly StringResource BlockRelations = new(typeof(Resources), nameof(BlockRelations));
        }

        #region Override

        public override string TypeName => Resources.ScreenTypeName;
        public override string TypePluralName => Resources.ScreenTypePluralName;

        #endregion Override
    }
}
