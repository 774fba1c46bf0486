/*
 * Tree view model for one column property of a grid screen block. It also serves as a column in
 * the columns editor, and its icon switches to a hidden variant while the column is hidden.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Contracts;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.ViewModels.Controls;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

public sealed class GridScreenBlockPropertyViewModel : ScreenBlockPropertyViewModel<GridScreenBlockProperty, GridScreenBlockPropertyProperties>, IColumnsEditorColumn
{
	public GridScreenBlockPropertyViewModel(GridScreenBlockProperty model) : base(model) { }

	public override string DefaultIconName => "screen-block-property-grid";

	#region IColumnsEditorColumn Members

	/// <summary>
	/// Exposes the typed properties through the editor's column contract, so the columns editor can
	/// edit them directly.
	/// </summary>
	IColumnsEditorColumnProperties IColumnsEditorColumn.Properties => Properties;

	#endregion

	/// <summary>
	/// Call again after Hidden changes, because the icon is not updated by itself.
	/// </summary>
	public override void RefreshIcon()
	{
		if (Properties.Hidden)
			IconName = "screen-block-property-grid-hidden";
		else
			RestoreDefaultIcon();
	}
}
