/*
 * Shared base for nodes inside a screen's layout tree: children come from the model's Children
 * list, and the allowed child view model types are derived once from the model's
 * SupportedChildrenItems flags. Adding or removing a child screen-item view model is reported to
 * the nearest enclosing ScreenViewModel. Copying clones the model in the context of the screen
 * that encloses the paste target.
 */
using System;

using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;

public abstract class ScreenItemViewModel<T, TProperties> : BaseTreeViewModel<T, TProperties>, IScreenItemViewModel
    where T : class, IScreenItem, new()
    where TProperties : ModelProperties<T>, new()
{
    /// <summary>
    /// Cache for SupportedChildren; filled on first read and never recomputed.
    /// </summary>
    private Type[] _supportedChildren;

    protected ScreenItemViewModel(T model, Func<ITreeItemViewModel, bool> visibleChildrenFilter = null)
        : base(model, visibleChildrenFilter)
    {
    }

    public override bool SupportFolders => false;

    public sealed override Type[] SupportedChildren => _supportedChildren ??= GetSupportedChildren();

    public ScreenItemType ItemType => Model.Type;

    /// <summary>
    /// Layouts accept children whenever any child type is supported; content containers accept one
    /// only while empty, so a container holding one child returns false.
    /// </summary>
    public override bool CanAddChild => SupportedChildren?.Length > 0 && (Model.IsLayout || (Model.IsContentContainer && Children.Count == 0));

    public override bool CanRemove => true;

    public override bool IncludeToFullName => false;

    public override bool CanCopy => true;

    public override bool CanCut => true;

    protected override System.Collections.Generic.IEnumerable<ITreeItemModel> GetModelChildren()
    {
        return Model.Children;
    }

    protected virtual Type[] GetSupportedChildren()
    {
        return Model.SupportedChildrenItems.ConvertToViewModelTypes();
    }

    public override IAdvList GetChildrenContainer(Type itemModelType)
    {
        // Every screen-item model type maps to the same Children list; other types get null.
        if (typeof(IScreenItem).IsAssignableFrom(itemModelType))
        {
            return Model.Children;
        }

        return null;
    }

    protected override void AfterAddChildViewModel(ITreeItemViewModel model)
    {
        // Children that are not screen items are ignored and the screen is not notified.
        if (model is not IScreenItemViewModel screenItem)
        {
            return;
        }

        var screen = GetParent<ScreenViewModel>(true);
        screen.HandleAddScreenItem(screenItem);
    }

    protected override void AfterRemoveChildViewModel(ITreeItemViewModel model)
    {
        if (model is not IScreenItemViewModel screenItem)
        {
            return;
        }

        var screen = GetParent<ScreenViewModel>(true);
        screen.HandleRemoveScreenItem(screenItem);
    }

    public override ITreeItemModel CopyModel(ITreeItemViewModel parent)
    {
        // The screen is looked up from the target parent, not from this item; with no enclosing
        // screen, null is returned and nothing is cloned.
        var screen = parent.GetParent<ScreenViewModel>(true);
        if (screen is not null)
        {
            return Model.Clone(new SpecificScreenCloneContext(screen.Model, Model));
        }

        return null;
    }
}
