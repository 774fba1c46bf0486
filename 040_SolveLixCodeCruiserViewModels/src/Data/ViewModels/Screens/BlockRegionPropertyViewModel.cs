/*
 * Shows a screen block property as a leaf node under a block region, passing the wrapped
 * property's icons, system flag, editable properties and change notifications straight through.
 * Selecting a node makes the enclosing BlockRegionViewModel recalculate its highlight. When a node
 * is removed from the fields folder, the folder also removes the matching property from the
 * region's ScreenBlockViewModel, which keeps the tree and the model in step.
 * BlockRegionEmptyContentViewModel has only a parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Folders;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;

public sealed class BlockRegionPropertyViewModel : BaseTreeViewModel
{
    /// <summary>
    /// The base receives the wrapped property's own Properties, so editing this node edits that
    /// same property set.
    /// </summary>
    public BlockRegionPropertyViewModel(BaseTreeViewModel parent, IScreenBlockPropertyViewModel screenBlockProperty) : base(screenBlockProperty.Properties)
    {
        Parent = parent;
        ScreenBlockProperty = screenBlockProperty;

        // From here on, every change raised by the wrapped property is raised again on this node.
        ScreenBlockProperty.PropertyChanged += ScreenBlockProperty_PropertyChanged;
    }

    public override bool IsSelected
    {
        get => base.IsSelected;
        set
        {
            base.IsSelected = value;
            // The search starts at the parent, not at this node, and the ! assumes a
            // BlockRegionViewModel ancestor exists. The new selection is stored first, so the
            // region's recalculation already sees it.
            GetParent<BlockRegionViewModel>(startFromCurrent: false)!.RecalcHighlight();
            
            OnPropertyChanged(nameof(IsSelected));
            // The highlight depends on selection, so bindings on both properties must refresh.
            OnPropertyChanged(nameof(IsHighlighted));
        }
    }

    public IScreenBlockPropertyViewModel ScreenBlockProperty { get; }

    public override string IconName => ScreenBlockProperty.IconName;
    public override string? BottomGlyphIconName => ScreenBlockProperty.BottomGlyphIconName;
    
    public override bool IsSystem => ScreenBlockProperty.IsSystem;
    
    public override string DefaultIconName => ScreenBlockProperty.DefaultIconName;

    /// <summary>
    /// The property name is forwarded unchanged, so a binding to a member of this node refreshes
    /// when the wrapped property reports a change under that name.
    /// </summary>
    private void ScreenBlockProperty_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        OnPropertyChanged(e.PropertyName);
    }

    public override IEnumerable<IPropertiesDecorator> GetEditProperties()
    {
        return ScreenBlockProperty.GetEditProperties();
    }

    /// <summary>
    /// A region field never has child nodes.
    /// </summary>
    protected override IEnumerable<ITreeItemModel> GetModelChildren()
    {
        yield break;
    }

    public override string TypeName => Resources.BlockRegionFieldTypeName!;
    public override string TypePluralName => Resources.BlockRegionFieldTypePluralName!;
}

public class BlockRegionFieldsFolderViewModel : TypeFolderViewModel
{
    public BlockRegionFieldsFolderViewModel(string uniqueKey, Type resources, string resName, params Type[] supportedTypes)
        : base(uniqueKey, resources, resName, supportedTypes)
    {
        IsActiveDocumentArea = false;
    }

    /// <summary>
    /// The parent chain is searched again on every access instead of being cached.
    /// </summary>
    private BlockRegionViewModel BlockRegion => GetParent<BlockRegionViewModel>(startFromCurrent: false)!;

    protected override void AfterRemoveChildViewModel(ITreeItemViewModel child)
    {
        base.AfterRemoveChildViewModel(child);
        // The model is changed only after the base has removed the node. The cast assumes every
        // child of this folder is a BlockRegionPropertyViewModel; any other child would throw
        // InvalidCastException.
        BlockRegion.Properties.ScreenBlockViewModel.RemoveChild(((BlockRegionPropertyViewModel)child).ScreenBlockProperty);
    }
}

public class BlockRegionEmptyContentViewModel
{
    public BlockRegionEmptyContentViewModel()
    {
    }
}
