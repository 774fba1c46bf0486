/*
 * Shared base for the welcome, step and finish page view models. Each subclass passes a factory
 * that builds its document area, while this class fixes the visible-children filter so that it
 * accepts every child. It also marks pages as non-navigation items and supplies the page type
 * names from the resources.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

public abstract class WizardPageViewModel<T, TProperties> : BaseTreeAreaViewModel<T, TProperties>, IWizardPageViewModel where T : WizardPage where TProperties : ModelProperties<T>, new()
	{
	protected WizardPageViewModel(T model, Func<BaseTreeAreaViewModel<T, TProperties>, IDocumentAreaViewModel> areaFunc) : base(model, areaFunc, _ => true) { }

	public override string DefaultIconName => "wizard-page";

	protected override bool IsNavigationItem => false;

	public override string TypeName => Resources.WizardPageTypeName;

	public override string TypePluralName => Resources.WizardPageTypePluralName;
	}
