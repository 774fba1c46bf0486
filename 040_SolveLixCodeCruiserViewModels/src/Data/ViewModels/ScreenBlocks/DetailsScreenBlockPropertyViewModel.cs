/*
 * Tree view model for one property of a details screen block. It extends the base editing panels
 * with an extra Appearance panel that edits the property's appearance settings.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Contracts;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Resources;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

public sealed class DetailsScreenBlockPropertyViewModel : ScreenBlockPropertyViewModel<DetailsScreenBlockProperty, DetailsScreenBlockPropertyProperties>
{
	/// <summary>
	/// Built once and shared by all instances, since the label is the same for every property.
	/// </summary>
	private static readonly StringResource AppearanceName = new StringResource(typeof(Resources), nameof(Resources.Appearance));

	public DetailsScreenBlockPropertyViewModel(DetailsScreenBlockProperty model) : base(model)
	{
	}

	public override string DefaultIconName => "screen-block-property-details";

	/// <summary>
	/// Yields every panel from the base first, so Appearance always appears after them.
	/// </summary>
	public override IEnumerable<IPropertiesDecorator> GetEditProperties()
	{
		foreach (var p in base.GetEditProperties())
			yield return p;

		// The lambda reads Properties each time it runs rather than capturing the appearance
		// object now.
		yield return new PropertiesDecorator(AppearanceName, ImageGroups.Explorer.GetFullName("appearance"), null, () => Properties.Appearance);
	}
}
