using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors
{
	/// <summary>
	/// The input takes its member's default value; there is nothing to edit, only to show.
	/// </summary>
	public sealed class DefaultValueInputValueEditor : InputValueEditor
	{
		public DefaultValueInputValueEditor(IInput input, IDataTypeManager typesManager) : base(input, typesManager)
		{
		}

		/// <summary>
		/// The member's default value, null when it has none.
		/// </summary>
		public IInputValue DefaultValue => Input.Member is { HasDefaultValue: true } member ? member.DefaultValue : null;
	}
}
