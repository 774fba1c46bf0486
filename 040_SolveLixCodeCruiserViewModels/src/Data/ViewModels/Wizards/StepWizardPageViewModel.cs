/*
 * Tree view model for a step wizard page whose children are property controls held in the model's
 * Controls list. When a control is added, or when RemapControls is called, each control's bound
 * member is checked against the binding members of the enclosing WizardViewModel. A binding is
 * kept when its exact member object is still among those members. Otherwise it is matched again by
 * name and data type key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

[AddNew(typeof(Resources), "WizardPage", NameSuffix = "NewWizardPage", IconFileName = "wizard-page")]
public sealed class StepWizardPageViewModel : WizardPageViewModel<StepWizardPage, StepWizardPageProperties>
	{
	public StepWizardPageViewModel(StepWizardPage model, IWizardPageEditorsViewModelFactory wizardPageEditorsViewModelFactory)
		: base(model, viewModel => wizardPageEditorsViewModelFactory.Create((StepWizardPageViewModel)viewModel)) { }

	public override string DefaultIconName => "wizard-page";

	public override Type[] SupportedChildren => [typeof(PropertyControlViewModel)];

	public override bool CanCopy => true;

	protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Controls;

	/// <summary>
	/// A model type that can be assigned to PropertyControl is stored in Controls, and every other
	/// type falls back to the base lookup.
	/// </summary>
	public override SolveLix.Common.Collections.IAdvList GetChildrenContainer(Type itemModelType)
		{
		if (typeof(PropertyControl).IsAssignableFrom(itemModelType))
			return Model.Controls;
		return base.GetChildrenContainer(itemModelType);
		}

	protected override bool BeforeAddModelChild(ITreeItemModel model)
		{
		// The control's binding is adjusted before the base check runs, so base processing sees
		// the remapped member.
		if (model is PropertyControl propertyControl)
			RemapPropertyControl(propertyControl);

		return base.BeforeAddModelChild(model);
		}

	private void RemapPropertyControl(PropertyControl propertyControl)
		{
		// A control with no bound member needs no remapping.
		if (propertyControl.Member == null)
			return;

		var bindingMember = propertyControl.Member;
		var allBindingMembers = GetParent<WizardViewModel>().GetBindingMembers(false).ToArray();
		// For example, a control bound to a member object named Amount with key K that is not
		// among this wizard's members is rebound to a new BindingMember wrapping this wizard's
		// member named Amount with key K. If there is no such member, the binding becomes null.
		if (!allBindingMembers.Any(m => m.Model == bindingMember.Member))
			{
			var actualMember = allBindingMembers.FirstOrDefault(m => m.Model.Name == bindingMember.Member.Name && m.Model.DataTypeKey == bindingMember.Member.DataTypeKey);
			propertyControl.Member = actualMember != null ? new BindingMember(actualMember.Model) : null;
			}
		}

	public void RemapControls()
		{
		// Recursive walks every descendant rather than only the direct children, and keeps only
		// the property control view models.
		foreach (var propertyControlViewModel in Children.Recursive().OfType<PropertyControlViewModel>())
			RemapPropertyControl(propertyControlViewModel.Model);
		}

	public override ITreeItemModel CopyModel(ITreeItemViewModel parent) => Model.Clone();
	}
