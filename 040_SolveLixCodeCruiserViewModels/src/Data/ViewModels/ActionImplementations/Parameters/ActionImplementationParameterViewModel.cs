/*
 * View model for one action implementation parameter in the tree, carrying its typed properties.
 * The AddNew attribute supplies the resource key, name suffix and icon used when a new parameter
 * is created, and that icon matches the default icon name below.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ActionImplementations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters
{
	[AddNew(typeof(SolveLix.CodeCruiser.ViewModels.Properties.Resources), "ActionImplementationParameter", NameSuffix = "NewActionImplementationParameter", IconFileName = "action-implementation-parameter")]
	public sealed class ActionImplementationParameterViewModel : TypedViewModel<ActionImplementationParameter, ActionImplementationParameterProperties>
	{
		public ActionImplementationParameterViewModel(ActionImplementationParameter model)
			 : base(model)
		{
		}

		public override string DefaultIconName => "action-implementation-parameter";
	}
}
