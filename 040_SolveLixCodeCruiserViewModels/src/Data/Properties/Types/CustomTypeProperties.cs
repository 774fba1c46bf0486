/*
 * Edits a custom type: its optional base type, its struct flag and its description. The base type
 * combo box is disabled while IsStruct is true (InvertIsEnabled), and its items come from Types.
 * Each of the two coupled setters raises change notifications for both properties, so bindings
 * re-read both from the model after either change. Types is computed again on each read from this
 * type's Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using WpfResources = SolveLix.CodeCruiser.ViewModels.Properties.DisplayResources;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Types;

public sealed class CustomTypeProperties : BaseProperties<CustomType, CustomTypeViewModel>
{
	[GUIComboBoxDataTypes(IsEnabledBinding = "IsStruct", InvertIsEnabled = true, ItemsSourceBinding = "Types", SelectedValuePath = "Key", ClearSelectionButtonVisible = true)]
	[Display(ResourceType=typeof(WpfResources), Name = "BaseType", Description = "BaseTypeDesc", GroupName = "Basic")]
	public Guid? BaseDataTypeKey
	{
		get { return Model.BaseDataTypeKey; }
		set 
		{ 
			// Guid.Empty is stored as null, so clearing the combo box or choosing the empty key
			// both mean no base type.
			Model.BaseDataTypeKey = value == Guid.Empty ? null : value;
			OnPropertyChanged("BaseDataTypeKey");
			// The combo box's enabled state is bound to IsStruct, so IsStruct is re-read after a
			// base type change.
			OnPropertyChanged("IsStruct");
		}
	}

	[GUICheckBox]
	[Display(ResourceType = typeof(WpfResources), Name = "IsStruct", Description = "IsStructDesc", GroupName = "Basic")]
	public bool IsStruct
	{
		get { return Model.IsStruct; }
		set 
		{ 
			Model.IsStruct = value;
			OnPropertyChanged("IsStruct");
			// BaseDataTypeKey is raised too, so the base type combo box re-reads its value and
			// enabled state.
			OnPropertyChanged("BaseDataTypeKey");
		}
	}

	[Display(ResourceType=typeof(WpfResources), Name = "Description", Description = "DescriptionDesc", GroupName = "Basic")]
	public String Description
	{
		get { return Model.Description; }
		set { Model.Description = value; OnPropertyChanged("Description"); }
	}

	[System.ComponentModel.Browsable(false)]
	public IEnumerable<DataTypeDescriptor> Types
	{
		get
		{
			// The list depends on this type's Guid and is recomputed on each read rather than
			// cached.
			return TypesCollectionManager.GetCustomTypeBaseDataTypes(Model.Guid);
		}
	}
}
