/*
 * Parameterized initialization: GetParameters yields the parameters, and SetDefaults and
 * PostParametersHandling take them together with the entity.
 */
namespace BusinessFramework.Client.Contracts.Wizards
{
    public interface IWizardInitialization<in TEntity, TParameters> : IWizardInitialization
    {
        TParameters GetParameters();

        void PostParametersHandling(TParameters parameters, TEntity entity);

        void SetDefaults(TParameters parameters, TEntity entity);
    }
}
