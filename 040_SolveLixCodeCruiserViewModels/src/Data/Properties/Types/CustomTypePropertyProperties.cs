/*
 * Property editor for a member of a custom type. It limits the selectable data types to the set
 * the type collection manager defines for custom type properties.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Types;

public sealed class CustomTypePropertyProperties : TypedBaseProperties<CustomTypeProperty, CustomTypePropertyViewModel>
{
	public override IEnumerable<DataTypeDescriptor> Types
	{
		get { return TypesCollectionManager.CustomTypePropertyDataTypes; }
	}
}
