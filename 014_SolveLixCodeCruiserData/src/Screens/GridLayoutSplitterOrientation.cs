/*
 * Lists the two directions a grid layout splitter can take.
 */
namespace SolveLix.CodeCruiser.Data.Screens
{
	public enum GridLayoutSplitterOrientation
	{
		Horizontal,
		Vertical
	}
}
