using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.ViewModels;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs
{
	/// <summary>
	/// One input of an action, wizard or parameter: the kind of its value and the editor of that
	/// kind. Block links are offered only inside a screen.
	/// </summary>
	public sealed class InputViewModel : NotifyObject
	{
		private readonly ITreeItemViewModel _owner;
		private InputValueType _valueType;
		private InputValueEditor _editor;

		public InputViewModel(ITreeItemViewModel owner, IInput input)
		{
			_owner = owner;
			Input = input;
			ValueTypes = GetValueTypes().ToList();
			_valueType = input.Value?.Type ?? InputValueType.DefaultValue;
			_editor = CreateEditor(_valueType);
		}

		public IInput Input { get; }

		public string Name => Input.Member?.Name;

		public IReadOnlyList<InputValueTypeViewModel> ValueTypes { get; }

		/// <summary>
		/// Choosing another kind starts the input over: the default value, or an empty value of the
		/// new kind that its editor fills in.
		/// </summary>
		public InputValueType ValueType
		{
			get => _valueType;
			set
			{
				if (value == _valueType)
					return;
				_valueType = value;
				Input.Value = value == InputValueType.DefaultValue ? DefaultInputValue.Instance : null;
				_editor = CreateEditor(value);
				OnPropertiesChanged(nameof(ValueType), nameof(Editor));
			}
		}

		public InputValueEditor Editor => _editor;

		private InputValueEditor CreateEditor(InputValueType valueType) =>
			valueType.GetEditViewModel(Input, _owner.Properties.TypesManager,
			                           _owner.GetParent<ScreenViewModel>(true)?.GetBlockRegions(),
			                           _owner.GetParent<ModuleViewModel>(true)?.GetGlobalContextViewModels(),
			                           _owner.GetParent<BlockRegionViewModel>(true)?.Model);

		private IEnumerable<InputValueTypeViewModel> GetValueTypes()
		{
			yield return Create(InputValueType.DefaultValue, "screen-parameter");
			yield return Create(InputValueType.Constant, "data-type-enum-value");
			if (_owner.GetParent<ScreenViewModel>(true) != null)
				yield return Create(InputValueType.RegionLink, "block-region");
			yield return Create(InputValueType.ContextLink, "context-property");
		}

		private static InputValueTypeViewModel Create(InputValueType value, string image) =>
			new InputValueTypeViewModel(value,
			                            typeof(InputValueType).GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? value.ToString(),
			                            image);
	}
}
