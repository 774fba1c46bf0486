/*
 * Tree view model for a wizard parameter, built on the shared typed view model and offered in the
 * add-new menu; it adds nothing beyond its model and a fixed default icon name.
 */
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

[AddNew(typeof(Resources), "WizardParameter", NameSuffix = "NewWizardParameter", IconFileName = "wizard-parameter")]
public sealed class WizardParameterViewModel : TypedViewModel<WizardParameter, WizardParameterProperties>
	{
	public WizardParameterViewModel(WizardParameter model) : base(model) { }

	public override string DefaultIconName => "wizard-parameter";
	}
