/*
 * Tree view model for a details screen block, whose properties are laid out in grid rows. Adding a
 * property appends a fixed-height row and places the property on it. Removing one in the standard
 * layout closes the gap by shifting later rows up and dropping the last row. A presentation view
 * model is created on demand for this block.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks.Presentation;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Data;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Properties;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

[AddNew(typeof(Resources), nameof(Resources.DetailsScreenBlock), NameSuffix = "NewDetailsScreenBlock", IconFileName = "screen-block-details")]
public sealed class DetailsScreenBlockViewModel : ScreenBlockViewModel<DetailsScreenBlock, DetailsScreenBlockProperty, DetailsScreenBlockProperties, DetailsScreenBlockViewModel>
{
	private DetailsScreenBlockPresentationViewModel _presentation;

	public DetailsScreenBlockViewModel(DetailsScreenBlock model) : base(model)
	{
	}

	/// <summary>
	/// Created on first read and cached, so every caller shares one presentation instance bound to
	/// this block.
	/// </summary>
	public DetailsScreenBlockPresentationViewModel Presentation => _presentation ?? (_presentation = new DetailsScreenBlockPresentationViewModel(this));

	public override string DefaultIconName => "screen-block-details";

	/// <summary>
	/// Called before the property joins the model list, so the new row is the last one. With 3
	/// rows, a fourth row of 27 pixels is added and the property gets row index 3. The index
	/// argument is not used here.
	/// </summary>
	protected override void HandleAddingProperty(DetailsScreenBlockProperty property, int index)
	{
		Properties.Rows.Add(new DimensionProperties() { Value = 27d, Unit = DimensionUnit.Pixel });
		property.InitAppearance(Properties.HasStandardLayout);
		property.SetRow(Properties.Rows.Count - 1);
	}

	/// <summary>
	/// Example: removing the property on row 1 moves the properties on rows 2 and 3 to rows 1 and
	/// 2. The last row definition is then dropped, so the row count again matches the number of
	/// properties.
	/// </summary>
	protected override void HandleRemovedProperty(DetailsScreenBlockProperty property)
	{
		if (Properties.HasStandardLayout)
		{
			var rowIndex = property.GetRowIndex();
			foreach (var child in Children.OfType<DetailsScreenBlockPropertyViewModel>())
			{
				var childRowIndex = child.Properties.GetRowIndex();
				if (childRowIndex > rowIndex)
					child.Properties.SetRow(childRowIndex - 1);
			}

			Properties.Rows.RemoveAt(Properties.Rows.Count - 1);
		}
	}
}
