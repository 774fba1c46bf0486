/*
 * Tree view model for a dashboard screen block whose child entries are chart series. The attribute
 * registers it as a creatable item with its display name, default name suffix and icon, and
 * everything else comes from the generic screen block base.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

[AddNew(typeof(Resources), nameof(Resources.DashboardScreenBlock), NameSuffix = "NewDashboardScreenBlock", IconFileName = "screen-block-chart")]
public sealed class DashboardScreenBlockViewModel : ScreenBlockViewModel<DashboardScreenBlock, ChartScreenBlockSeries, DashboardScreenBlockProperties, DashboardScreenBlockViewModel>
{
	public DashboardScreenBlockViewModel(DashboardScreenBlock model) : base(model)
	{
	}

	/// <summary>
	/// Matches the icon file named in the attribute, so new and existing dashboard blocks show the
	/// same icon.
	/// </summary>
	public override string DefaultIconName => "screen-block-chart";
}
