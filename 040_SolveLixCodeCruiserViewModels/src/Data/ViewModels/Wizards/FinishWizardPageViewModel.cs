/*
 * Tree view model for the finish page of a wizard, offered in the add-new menu through the
 * attribute; its document area comes from the editors factory's finish editor.
 */
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

[AddNew(typeof(Resources), "FinishWizardPage", NameSuffix = "NewFinishWizardPage", IconFileName = "wizard-page-Finish")]
public sealed class FinishWizardPageViewModel : WizardPageViewModel<FinishWizardPage, FinishWizardPageProperties>
	{
	public FinishWizardPageViewModel(FinishWizardPage model, IWizardPageEditorsViewModelFactory wizardPageEditorsViewModelFactory)
		: base(model, viewModel => wizardPageEditorsViewModelFactory.CreateFinish()) { }
		
	public override string DefaultIconName => "wizard-page-finish";
	}
