/*
 * Kinds of screen data block view model; None is the default value.
 */
namespace SolveLix.CodeCruiser.Export.Data.Screens.ViewModels
{
	public enum ScreenDataBlockViewModelType
	{
		None,
		ActiveItem,
		ActiveItemDataFunc,
		MultiItems
	}
}
