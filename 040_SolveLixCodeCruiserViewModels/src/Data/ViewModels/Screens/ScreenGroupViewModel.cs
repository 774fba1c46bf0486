/*
 * Tree node for a screen group whose only children are screens: it exposes the group's screen list
 * as its child container, sets an "excluded" glyph when every screen is excluded from export, and
 * refreshes its icon after each added or removed child model. Dragging a screen in from another
 * parent is handled by removing it there and re-adding its model here. A tab view model for the
 * group is built lazily by the injected factory.
 */
using System;
using System.Linq;

using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

using Resources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;

[AddNew(typeof(Resources), nameof(Resources.ScreenGroup), NameSuffix = "NewScreenGroup", IconFileName = "screen-group")]
public sealed class ScreenGroupViewModel : BaseTreeAreaViewModel<ScreenGroup, Properties.Screens.ScreenGroupProperties>
{
    /// <summary>
    /// Backing field for OverviewViewModel; stays null until that property is first read.
    /// </summary>
    private ScreensScreenGroupTabViewModel _overviewViewModel;

    public ScreenGroupViewModel(ScreenGroup model, IScreensScreenGroupTabViewModelFactory tabViewModelFactory)
        : base(model)
    {
        TabViewModelFactory = tabViewModelFactory;
    }

    private IScreensScreenGroupTabViewModelFactory TabViewModelFactory { get; }

    public override string DefaultIconName => "screen-group";

    public override bool SupportFolders => false;

    public override bool IncludeToFullName => false;

    /// <summary>
    /// Checking Count first matters because All is true on an empty sequence, so an empty group
    /// would otherwise show "excluded".
    /// </summary>
    public override void RefreshBottomGlyph()
    {
        // Example: with two screens, one excluded, All is false and the glyph is cleared; with
        // both excluded the glyph is set.
        if (Model.Screens.Count > 0 && Model.Screens.All(s => s.ExcludeFromExport))
        {
            BottomGlyphIconName = "excluded";
        }
        else
        {
            ClearBottomGlyph();
        }
    }

    public override bool CanCopy => true;

    public override ITreeItemModel CopyModel(ITreeItemViewModel parent)
    {
        return Model.Clone();
    }

    public override Type[] SupportedChildren => new[]
    {
        typeof(ScreenViewModel),
    };

    /// <summary>
    /// Created on first access and then reused, so each group has at most one tab view model.
    /// </summary>
    public ScreensScreenGroupTabViewModel OverviewViewModel => _overviewViewModel ??= TabViewModelFactory.Create(this);

    public override IAdvList GetChildrenContainer(Type itemModelType)
    {
        if (itemModelType == typeof(Screen))
        {
            // Any other model type falls through to the base container lookup.
            return Model.Screens.ToAdvList();
        }

        return base.GetChildrenContainer(itemModelType);
    }

    protected override System.Collections.Generic.IEnumerable<ITreeItemModel> GetModelChildren()
    {
        return Model.Screens;
    }

    protected override void AfterAddChildModel(ITreeItemModel model)
    {
        RefreshIcon();

        base.AfterAddChildModel(model);
    }

    protected override bool MoveToDifferentParent(BaseTreeViewModel item, BaseTreeViewModel oldParent)
    {
        // The old parent drops the view model first, then the model is added to this group; true
        // is returned only for screens.
        if (item is ScreenViewModel screen)
        {
            oldParent.RemoveChild(screen);
            AddChild(screen.Model);

            return true;
        }

        return base.MoveToDifferentParent(item, oldParent);
    }

    protected override void AfterRemoveChildModel(ITreeItemModel model)
    {
        // The icon is refreshed before the base handling runs, as it is after adds.
        RefreshIcon();

        base.AfterRemoveChildModel(model);
    }

    public override string TypeName => Resources.ScreenGroupTypeName;

    public override string TypePluralName => Resources.ScreenGroupTypePluralName;
}
