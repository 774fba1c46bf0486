/*
 * Shows an entity wizard chosen by name through IWizardsService and returns the wizard's result;
 * the parameterized form sets the parameters before showing the wizard.
 */
using BusinessFramework.Client.Contracts.Wizards;

namespace BusinessFramework.Client.Common.Wizards;

public sealed class WizardDialogService : IWizardDialogService
{
	public WizardDialogService(IWizardsService wizardsService)
	{
		WizardsService = wizardsService;
	}

	private IWizardsService WizardsService { get; set; }

	public bool Show<TEntity>(WizardName<TEntity> wizardName, WizardDialogMode mode, TEntity entity, TEntity originalEntity)
	{
		return CreateWizard(wizardName).ShowWizard(entity, mode);
	}

	public bool Show<TEntity, TParameters>(WizardName<TEntity, TParameters> wizardName, WizardDialogMode mode, TEntity entity, TEntity originalEntity, TParameters parameters)
	{
		// The wizard is disposed when the method returns, including when SetParameters or
		// ShowWizard throws.
		using var wizard = CreateWizard(wizardName);
		wizard.SetParameters(parameters);
		return wizard.ShowWizard(entity, mode);
	}

	private IEntityWizard<TEntity> CreateWizard<TEntity>(WizardName<TEntity> wizardName)
	{
		// Only the name is passed on; the entity type comes from the generic argument of
		// WizardName.
		return WizardsService.CreateWizard<TEntity>(wizardName.Name);
	}

	private IEntityWizard<TEntity, TParameters> CreateWizard<TEntity, TParameters>(WizardName<TEntity, TParameters> wizardName)
	{
		return WizardsService.CreateWizard<TEntity, TParameters>(wizardName.Name);
	}
}
