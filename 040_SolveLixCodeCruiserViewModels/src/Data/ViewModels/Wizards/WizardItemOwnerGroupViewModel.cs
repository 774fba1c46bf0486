/*
 * Base tree view model for wizard item owners whose children are page groups and welcome, step or
 * finish pages, stored in the model's Items list. Step pages added as children get their control
 * bindings remapped.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

public abstract class WizardItemOwnerGroupViewModel<T, TProperties> : BaseTreeAreaViewModel<T, TProperties> where T : WizardItemOwner where TProperties : ModelProperties<T>, new()
	{
	protected WizardItemOwnerGroupViewModel(T model, Func<ITreeItemViewModel, bool> visibleChildrenFilter = null) : base(model, visibleChildrenFilter) { }

	public override Type[] SupportedChildren => [typeof(WizardPagesGroupViewModel), typeof(WelcomeWizardPageViewModel), typeof(StepWizardPageViewModel), typeof(FinishWizardPageViewModel)];

	protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Items;

	public override SolveLix.Common.Collections.IAdvList GetChildrenContainer(Type itemModelType)
		{
		// Any model type that implements IWizardItem goes into Items, and other types use the base
		// lookup.
		if (typeof(IWizardItem).IsAssignableFrom(itemModelType))
			return Model.Items;
		return base.GetChildrenContainer(itemModelType);
		}

	protected override void AfterAddChildViewModel(ITreeItemViewModel viewModel)
		{
		// RemapControls runs after the child view model has been added under this group, so the
		// page's controls are rebound before the base hook runs.
		if (viewModel is StepWizardPageViewModel stepWizardPageViewModel)
			stepWizardPageViewModel.RemapControls();
		base.AfterAddChildViewModel(viewModel);
		}
	}
