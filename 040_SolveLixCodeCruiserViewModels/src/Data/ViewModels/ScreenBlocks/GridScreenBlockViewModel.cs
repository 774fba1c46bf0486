/*
 * Tree view model for a grid screen block whose child entries are grid column properties. When
 * field positions change, it rebuilds the visible child list instead of raising appearance changes
 * on each property.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

[AddNew(typeof(Resources), nameof(Resources.GridScreenBlock), NameSuffix = "NewGridScreenBlock", IconFileName = "screen-block-grid")]
public sealed class GridScreenBlockViewModel : ScreenBlockViewModel<GridScreenBlock, GridScreenBlockProperty, GridScreenBlockProperties, GridScreenBlockViewModel>
{
	public GridScreenBlockViewModel(GridScreenBlock model) : base(model)
	{
	}

	public override string DefaultIconName => "screen-block-grid";

	/// <summary>
	/// Replaces the base behaviour of raising an appearance change on every nested property view
	/// model.
	/// </summary>
	public override void RaiseFieldsPositionChange()
	{
		RenewVisibleChildren();
	}
}
