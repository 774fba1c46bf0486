namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

/// <summary>
/// Tree item of a wizard page.
/// </summary>
public interface IWizardPageViewModel : IWizardItemViewModel
{
}
