/*
 * Wizard results for creating an entity, holding the new entity and, in the two-argument form, a
 * parameters value; all of them are set only by the constructors.
 */
namespace BusinessFramework.Client.Contracts.Wizards
{
	public class WizardNewResult<TEntity> : WizardResult
	{
		public WizardNewResult(WizardResultType type, TEntity newEntity) : base(type)
		{
			NewEntity = newEntity;
		}

		public TEntity NewEntity { get; private set; }
	}

	public sealed class WizardNewResult<TEntity, TParameters> : WizardNewResult<TEntity>
	{
		public WizardNewResult(WizardResultType type, TEntity newEntity, TParameters parameters) : base(type, newEntity)
		{
			Parameters = parameters;
		}

		public TParameters Parameters { get; private set; }
	}
}
