/*
 * Edits one enum value: its description, its color and its constant value. The color is kept in
 * the model as a 3-byte R, G, B array. The value is edited by a ConstantInputValueEditor that
 * RefreshValueEditor rebuilds after view model initialization. The two nested adapters let that
 * generic editor work on an enum value. EditEnumValueInput reads and writes the value's Value.
 * EditEnumValueInputMember describes the input using the owning enum type's name, code name and
 * base data type.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using WpfResources = SolveLix.CodeCruiser.ViewModels.Properties.DisplayResources;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Types;

public sealed class EnumTypeValueProperties : BaseProperties<EnumTypeValue, EnumTypeValueViewModel>
{
	[Display(ResourceType = typeof(WpfResources), Name = "Description", Description = "DescriptionDesc", GroupName = "Basic", Order = 1)]
	public string Description
	{
		get { return Model.Description; }
		set { Model.Description = value; OnPropertyChanged("Description"); }
	}

	[GUIColorPickerAttribute(AutomaticColor = ColorPickerKnownColor.Automatic)]
	[Display(ResourceType = typeof(WpfResources), Name = "EnumValueColor", GroupName = "Basic", Order = 2)]
	public Color Color
	{
		get
		{
			var color = Model.Color;
			// Anything other than exactly three bytes reads as Colors.Transparent, so a missing or
			// 4-byte array shows as no color.
			if (color == null || color.Length != 3)
				return Colors.Transparent;
			// FromRgb gives a fully opaque color, for example bytes 255, 0, 0 read as opaque red.
			return Color.FromRgb(Model.Color[0], Model.Color[1], Model.Color[2]);
		}
		set 
		{
			// The array is created only when missing. An existing array is written in place, and
			// the alpha channel is not stored.
			if (Model.Color == null)
				Model.Color = new byte[3];
			Model.Color[0] = value.R;
			Model.Color[1] = value.G;
			Model.Color[2] = value.B;
			OnPropertyChanged("Color");
		}
	}

	[GUICustomEdit("ConstantValueTemplate")]
	public ConstantInputValueEditor EditValueModel { get; private set; }

	protected override void AfterViewModelInitialization()
	{
		base.AfterViewModelInitialization();

		RefreshValueEditor();
	}

	public void RefreshValueEditor()
	{
		// The editor is built from the parent enum type's model and this value, so it has to be
		// rebuilt if that context changes.
		EditValueModel = new ConstantInputValueEditor(new EditEnumValueInput(ViewModel.GetParent<EnumTypeViewModel>(false).Model, this.Model), TypesManager);
		OnPropertyChanged("EditValueModel");
	}

	/// <summary>
	/// Presents an enum value as an input for the constant value editor. Setting Value casts to
	/// ConstantInputValue, so any other kind of input value throws InvalidCastException. Clone is
	/// not supported.
	/// </summary>
	private sealed class EditEnumValueInput : IInput
	{
		private readonly EnumTypeValue _value;

		public EditEnumValueInput(EnumType type, EnumTypeValue value)
		{
			_value = value;
			Member = new EditEnumValueInputMember(type);
		}

		public bool IsSystemDefined
		{
			get { return false; }
		}

		public bool InitializedValue => true;

		#region IInput Members

		public IInputMember Member { get; }

		public IInputValue Value
		{
			get { return _value.Value; }
			set { _value.Value = (ConstantInputValue)value; }
		}

		public IInput Clone(ICloneContext context)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	/// <summary>
	/// Describes the edited input in terms of the enum type. Every name query returns the enum
	/// type's name, setting Name is ignored, and the data type follows the enum's base data type
	/// key.
	/// </summary>
	private sealed class EditEnumValueInputMember : IInputMember
	{
		private readonly EnumType _enumType;

		public EditEnumValueInputMember(EnumType enumType)
		{
			_enumType = enumType;
		}
		#region IInputMember Members

		public string Name
		{
			get
			{
				return _enumType.Name;
			}
			set
			{
				// Do nothing!
			}
		}
		public string GetNormalizedName(string originalName)
		{
			return _enumType.Name;
		}

		public string GetNormalizedDisplayName(string originalDisplayName)
		{
			return _enumType.Name;
		}

		public string CodeName 
		{ 
			get { return _enumType.CodeName; }
		}

		public System.Guid DataTypeKey
		{
			get { return _enumType.BaseDataTypeKey; }
		}

		public DataTypeHandle GetDataType(IDataTypeManager manager)
		{
			// Builds the handle straight from the base data type key.
			return DataTypeExtensions.GetRawHandle(_enumType.BaseDataTypeKey, false, false);
		}
		public SolveLix.CodeCruiser.Data.Contracts.Link.LinkType Type
		{
			get { return SolveLix.CodeCruiser.Data.Contracts.Link.LinkType.None; }
		}

		public bool HasDefaultValue
		{
			get { return false; }
		}

		public IInputValue DefaultValue
		{
			get { return null; }
		}

		#endregion
	}
}
