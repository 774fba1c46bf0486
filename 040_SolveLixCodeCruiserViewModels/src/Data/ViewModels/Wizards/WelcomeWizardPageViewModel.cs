/*
 * Tree view model for the welcome page of a wizard, offered in the add-new menu through the
 * attribute; its document area is built by the editors factory's welcome editor.
 */
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

[AddNew(typeof(Resources), "WelcomeWizardPage", NameSuffix = "NewWelcomeWizardPage", IconFileName = "wizard-page-welcome")]
public sealed class WelcomeWizardPageViewModel : WizardPageViewModel<WelcomeWizardPage, WelcomeWizardPageProperties>
	{
	public WelcomeWizardPageViewModel(WelcomeWizardPage model, IWizardPageEditorsViewModelFactory wizardPageEditorsViewModelFactory)
		: base(model, _ => wizardPageEditorsViewModelFactory.CreateWelcome()) { }

	public override string DefaultIconName => "wizard-page-welcome";
	}
