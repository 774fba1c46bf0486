/*
 * Classic import wizard page keyed "ResultMessages" with resource caption and description; it adds
 * no behaviour and is resolved per dependency scope.
 */
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class ResultMessagesPageViewModel : ImportWizardPageViewModel {
	public ResultMessagesPageViewModel() : base("ResultMessages", Resources.ResultMessagesPage_Caption, Resources.ResultMessagesPage_Description, wizardType:ImportWizardType.Classic) { }
}
