/*
 * Base for wizard outcomes, read as flags of WizardResultType, and a wizard name tied to an entity
 * type.
 */
namespace BusinessFramework.Client.Contracts.Wizards
{
	public abstract class WizardResult : IWizardResult
	{
		protected WizardResult(WizardResultType type)
		{
			Type = type;
		}

		/// <summary>
		/// True only when every EditSuccess bit is set in Type; other flags may be set as well.
		/// </summary>
		public bool Complete => (Type & WizardResultType.EditSuccess) == WizardResultType.EditSuccess;

		public bool SaveToServerComplete => (Type & WizardResultType.SavedToServer) == WizardResultType.SavedToServer;

		public WizardResultType Type { get; set; }
	}

	public class WizardName<TEntity> : IWizardName
	{
		public WizardName(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		/// <summary>
		/// For example, name "Edit" with TEntity Customer gives "Edit&lt;Customer&gt;"; a null Name
		/// gives "&lt;Customer&gt;".
		/// </summary>
		public override string ToString()
		{
			return Name + "<" + typeof(TEntity).Name + ">";
		}
	}

	/// <summary>
	/// A wizard that edits one kind of entity.
	/// </summary>
	public interface IEntityWizard
	{
	}
}
