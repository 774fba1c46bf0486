/*
 * Tree view model for a group of wizard pages. Its SupportedChildren override narrows the base's
 * list to step pages only. It also provides an overview tab view model for the group, which the
 * tab factory creates on first access and which is then reused.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

[AddNew(typeof(Resources), "WizardPagesGroup", NameSuffix = "NewWizardPagesGroup", IconFileName = "wizard-pages-group")]
public sealed class WizardPagesGroupViewModel : WizardItemOwnerGroupViewModel<WizardPagesGroup, WizardPagesGroupProperties>, IWizardItemViewModel
	{
	/// <summary>
	/// Lazy defers CreatePages(this) until OverviewViewModel is first read. With the default Lazy
	/// mode the factory runs at most once per group, and it is never called if the property is
	/// never read.
	/// </summary>
	private readonly Lazy<PagesWizardTabViewModel> _overviewViewModel;

	public WizardPagesGroupViewModel(WizardPagesGroup model, IWizardTabViewModelFactory wizardTabViewModelFactory) : base(model) => _overviewViewModel = new Lazy<PagesWizardTabViewModel>(() => wizardTabViewModelFactory.CreatePages(this));

	public PagesWizardTabViewModel OverviewViewModel => _overviewViewModel.Value;

	public override string DefaultIconName => "wizard-pages-group";

	public override Type[] SupportedChildren => [typeof(StepWizardPageViewModel)];

	public override string TypeName => Resources.WizardPagesGroupTypeName;

	public override string TypePluralName => Resources.WizardPagesGroupTypePluralName;
	}
