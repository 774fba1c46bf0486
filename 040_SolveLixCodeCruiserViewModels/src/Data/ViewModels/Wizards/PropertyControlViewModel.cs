/*
 * Tree view model for one property control on a wizard page, built over the PropertyControl model.
 * It holds four services received in the constructor and exposes them only internally, for use by
 * other code. It shows an eye glyph when the control carries an accessibility or visibility
 * condition, and it supports copying by cloning its model.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

[AddNew(typeof(Resources), "PropertyControl", NameSuffix = "NewPropertyControl", IconFileName = "wizard-page-control")]
public class PropertyControlViewModel : BaseTreeViewModel<PropertyControl, PropertyControlProperties>
	{
	public PropertyControlViewModel(PropertyControl model, IControlSetHolder controlSetHolder, ISettingsService settingsService, IControlPropertiesService controlPropertiesService, IControlPropertiesViewModelService controlPropertiesViewModelService) : base(model)
		{
		ControlSetHolder = controlSetHolder;
		SettingsService = settingsService;
		ControlPropertiesService = controlPropertiesService;
		ControlPropertiesViewModelService = controlPropertiesViewModelService;
		}

	/// <summary>
	/// These four setters are private and only the constructor assigns them, so the references stay
	/// fixed for the life of the view model; this class itself never reads them.
	/// </summary>
	internal IControlSetHolder ControlSetHolder { get; private set; }

	internal ISettingsService SettingsService { get; private set; }

	internal IControlPropertiesService ControlPropertiesService { get; private set; }

	internal IControlPropertiesViewModelService ControlPropertiesViewModelService { get; private set; }

	public override string DefaultIconName => "wizard-page-control";

	public override void RefreshBottomGlyph()
		{
		// Either condition flag alone shows the eye glyph. When both flags are false the glyph
		// name is set back to null, so calling this again after the conditions are removed clears
		// the glyph.
		BottomGlyphIconName = Model.HasAccessibilityCondition || Model.HasVisibilityCondition
			? "eye"
			: null;
		}

	public override bool CanCopy => true;

	/// <summary>
	/// The copy is always a clone of this model, and the parent argument is not used.
	/// </summary>
	public override ITreeItemModel CopyModel(ITreeItemViewModel parent) => Model.Clone();

	public override string TypeName => Resources.ControlTypeName;

	public override string TypePluralName => Resources.ControlTypePluralName;
	}
