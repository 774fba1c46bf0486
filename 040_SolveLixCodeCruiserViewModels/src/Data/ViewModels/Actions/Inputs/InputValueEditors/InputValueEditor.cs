using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors
{
	/// <summary>
	/// Edits the value of one input in one value kind; the view picks its template by the kind.
	/// </summary>
	public abstract class InputValueEditor : NotifyObject
	{
		protected InputValueEditor(IInput input, IDataTypeManager typesManager)
		{
			Input = input;
			TypesManager = typesManager;
		}

		public IInput Input { get; }

		public IDataTypeManager TypesManager { get; }
	}
}
