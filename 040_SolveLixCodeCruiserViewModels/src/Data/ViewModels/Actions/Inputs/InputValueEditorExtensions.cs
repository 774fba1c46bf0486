/*
 * Picks and builds the editor view model for an input according to its value type, passing the
 * input and data type manager to every editor. The optional arguments matter only for some kinds:
 * regions go to region-link editors, contexts to context-link editors, and blockRegion is applied
 * only to region-link editors.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs
{
	public static class InputValueEditorExtensions
	{
		public static InputValueEditor GetEditViewModel(this InputValueType valueType, IInput input, IDataTypeManager typesManager,
		                                                IEnumerable<BlockRegionViewModel> regions = null,
		                                                IEnumerable<IGlobalContextViewModel> contexts = null,
		                                                BlockRegion blockRegion = null)
		{
			switch (valueType)
			{
				case InputValueType.DefaultValue:
					return new DefaultValueInputValueEditor(input, typesManager);
				case InputValueType.Constant:
					return new ConstantInputValueEditor(input, typesManager);
				case InputValueType.RegionLink:
					var regionLinkEditor = new RegionLinkInputValueEditor(input, typesManager, regions);

					// Only an input whose value is not yet initialized gets blockRegion as its
					// starting region; for an initialized input, Region is left as the constructor
					// set it.
					if (!input.InitializedValue)
						regionLinkEditor.Region = blockRegion;

					return regionLinkEditor;
				case InputValueType.ContextLink:
					return new GlobalContextLinkInputValueEditor(input, typesManager, contexts);
				default:
					// Reached by an enum value outside the four handled cases, such as an integer
					// cast to InputValueType.
					throw new ArgumentOutOfRangeException(nameof(valueType), valueType, null);
			}
		}
	}
}
