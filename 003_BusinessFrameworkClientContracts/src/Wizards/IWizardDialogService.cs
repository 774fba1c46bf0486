/*
 * Contract, tagged with the scoped lifetime, that opens a wizard by typed name in a mode with the
 * entity and the original entity; the second overload also passes parameters, and both return
 * bool.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Wizards;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IWizardDialogService
{
    bool Show<TEntity>(WizardName<TEntity> wizardName, WizardDialogMode mode, TEntity entity, TEntity originalEntity);

    bool Show<TEntity, TParameters>(WizardName<TEntity, TParameters> wizardName, WizardDialogMode mode, TEntity entity, TEntity originalEntity, TParameters parameters);
}
