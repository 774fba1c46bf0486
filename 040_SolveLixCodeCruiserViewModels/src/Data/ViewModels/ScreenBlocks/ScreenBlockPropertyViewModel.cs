/*
 * Shared base for the tree view models of screen block properties. It exposes their properties
 * through the common property contract, forwards appearance-change notifications to them, blocks
 * cutting, and supplies the shared type names.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

/// <summary>
/// TModelProperties must wrap TModel and implement the property contract, so the explicit interface
/// member can hand out Properties without a cast.
/// </summary>
public abstract class ScreenBlockPropertyViewModel<TModel, TModelProperties> : BaseTreeViewModel<TModel, TModelProperties>, IScreenBlockPropertyViewModel
	where TModel : ScreenBlockProperty, new()
	where TModelProperties : ModelProperties<TModel>, IScreenBlockPropertyProperties, new()
{
	protected ScreenBlockPropertyViewModel(TModel model) : base(model) { }

	#region IScreenBlockPropertyViewModel Members

	IScreenBlockPropertyProperties IScreenBlockPropertyViewModel.Properties => Properties;

	public void RaiseAppearanceChanged() => Properties.RaiseAppearanceChanged();

	#endregion

	public override bool CanCut => false;
	public override string TypeName => Resources.PropertyTypeName;
	public override string TypePluralName => Resources.PropertyTypePluralName;
}
