/*
 * Factory, tagged with the scoped lifetime, that creates an entity wizard by string name, with or
 * without a typed parameters argument.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Wizards;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IWizardsService
{
    IEntityWizard<TEntity> CreateWizard<TEntity>(string name);

    IEntityWizard<TEntity, TParameters> CreateWizard<TEntity, TParameters>(string name);
}
