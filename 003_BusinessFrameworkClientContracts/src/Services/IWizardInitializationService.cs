/*
 * Contract, tagged with the scoped lifetime, that looks up a wizard's initialization from a typed
 * wizard name; the name's type arguments fix the entity type and, in the second overload, the
 * parameters type that is returned.
 */
using BusinessFramework.Client.Contracts.Wizards;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IWizardInitializationService
{
    IWizardInitialization<TEntity> GetInitialization<TEntity>(WizardName<TEntity> wizardName);

    IWizardInitialization<TEntity, TParameters> GetInitialization<TEntity, TParameters>(WizardName<TEntity, TParameters> wizardName);
}
