/*
 * Edits an enum type's base data type and description. The base type combo box lists
 * TypesCollectionManager.EnumTypeBaseDataTypes. Changing the base type writes the model, then asks
 * the view model to refresh its values, then raises the change notification.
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
using WpfResources = SolveLix.CodeCruiser.ViewModels.Properties.DisplayResources;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Types;

public sealed class EnumTypeProperties : BaseProperties<EnumType, EnumTypeViewModel>
{
	[GUIComboBoxDataTypes(ItemsSourceBinding = "Types", SelectedValuePath = "Key")] 
    [Display(ResourceType = typeof(WpfResources), Name = "BaseType", Description = "BaseTypeDesc", GroupName = "Basic")]
	public Guid BaseDataTypeKey
	{
		get { return Model.BaseDataTypeKey; }
		set 
		{ 
			// The model is written before RefreshValues, so the values are refreshed against the
			// new base type.
			Model.BaseDataTypeKey = value;
			ViewModel.RefreshValues();
			OnPropertyChanged("BaseDataTypeKey");
		}
	}

	[System.ComponentModel.Browsable(false)]
	public IEnumerable<DataTypeDescriptor> Types
	{
		get
		{
			return TypesCollectionManager.EnumTypeBaseDataTypes;
		}
	}

	[Display(ResourceType = typeof(WpfResources), Name = "Description", Description = "DescriptionDesc", GroupName = "Basic")]
	public String Description
	{
		get { return Model.Description; }
		set { Model.Description = value; OnPropertyChanged("Description"); }
	}
}
