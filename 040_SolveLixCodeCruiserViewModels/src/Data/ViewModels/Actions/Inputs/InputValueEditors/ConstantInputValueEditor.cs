using System.ComponentModel;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.Common;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors
{
	/// <summary>
	/// The input takes a literal value of its member's data type.
	/// </summary>
	public sealed class ConstantInputValueEditor : InputValueEditor, IValueViewModel
	{
		public ConstantInputValueEditor(IInput input, IDataTypeManager typesManager) : base(input, typesManager)
		{
		}

		public DataTypeHandle ValueType => Input.Member.GetDataType(TypesManager);

		/// <summary>
		/// Constants are plain values: no type context describes their parts.
		/// </summary>
		public IValueViewModelDataTypeContext TypeContext => null;

		/// <summary>
		/// Setting a value stores it on the input as a constant of the member's type: text (what the
		/// editor gives) is read as a value of that type when the type is a plain CLR one.
		/// </summary>
		public object Value
		{
			get => (Input.Value as ConstantInputValue)?.Value;
			set
			{
				var type = ValueType.Guid.GetClrType();
				var converter = type == null || type == typeof(string) ? null : TypeDescriptor.GetConverter(type);
				if (value is string text && converter != null && converter.CanConvertFrom(typeof(string)))
					value = text.Length == 0 ? null : converter.ConvertFromInvariantString(text);
				Input.Value = new ConstantInputValue(ValueType, value);
				OnPropertyChanged();
			}
		}
	}
}
