namespace BusinessFramework.Client.Contracts.Wizards
{
    /// <summary>
    /// Первоначальное заполнение объекта при создании
    /// </summary>
    public interface IWizardInitialization<in TEntity> : IWizardInitialization
    {
        void SetDefaults(TEntity entity);
    }
}
