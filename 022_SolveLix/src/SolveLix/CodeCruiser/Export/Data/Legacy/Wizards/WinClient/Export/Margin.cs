/*
 * Plain holder for four edge offsets, all zero when created.
 */
namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export
{
	public class Margin
	{
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
	}
}
