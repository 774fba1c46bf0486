/*
 * Pairs an input value type with a display name and an image string, all set once in the
 * constructor and read-only from outside.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs
{
	public sealed class InputValueTypeViewModel
	{
		public InputValueTypeViewModel(InputValueType value, string name, string image)
		{
			Value = value;
			Name = name;
			Image = image;
		}
		public InputValueType Value { get; private set; }
		public string Name { get; private set; }
		public string Image { get; private set; }
	}
}
