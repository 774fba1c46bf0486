/*
 * Defines wizard results that carry the entity before and after editing, optionally with wizard
 * parameters, and typed wizard names whose generic arguments tie a name to its entity, parameter
 * and key types.
 */
using BusinessFramework.Contracts;

namespace BusinessFramework.Client.Contracts.Wizards
{
	public class WizardEditResult<TEntity> : WizardResult
	{
		public WizardEditResult(WizardResultType type, TEntity originalEntity, TEntity changedEntity) : base(type)
		{
			OriginalEntity = originalEntity;
			ChangedEntity = changedEntity;
		}

		public TEntity OriginalEntity { get; private set; }
		public TEntity ChangedEntity { get; private set; }
	}

	public sealed class WizardEditResult<TEntity, TParameters> : WizardEditResult<TEntity>
	{
		public WizardEditResult(WizardResultType type, TEntity originalEntity, TEntity changedEntity, TParameters parameters) : base(type, originalEntity, changedEntity)
		{
			Parameters = parameters;
		}

		public TParameters Parameters { get; private set; }
	}

	/// <summary>
	/// Adds no members; the extra TKey argument only constrains the entity to have a key of that
	/// type.
	/// </summary>
	public sealed class WizardNameWithKey<TEntity, TKey, TParameters> : WizardName<TEntity, TParameters>
		where TEntity : IHasKey<TKey>
	{
		public WizardNameWithKey(string name)
			: base(name)
		{
		}
	}

	public sealed class WizardNameWithKey<TEntity, TKey> : WizardName<TEntity>
		where TEntity : IHasKey<TKey>
	{
		public WizardNameWithKey(string name)
			: base(name)
		{
		}
	}


	public class WizardName<TEntity, TParameters> : IWizardName
	{
		public WizardName(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		/// <summary>
		/// Produces text such as Edit&lt;Customer,EditOptions&gt; from the name and the short names
		/// of the two type arguments.
		/// </summary>
		public override string ToString()
		{
			return Name + "<" + typeof(TEntity).Name + "," + typeof(TParameters).Name + ">";
		}
	}
}
