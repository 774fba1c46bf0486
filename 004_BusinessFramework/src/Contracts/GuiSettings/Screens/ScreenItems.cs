using BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks;

namespace BusinessFramework.Contracts.GuiSettings.Screens
{
	/// <summary>
	/// Settings of a screen, the root of its layout.
	/// </summary>
	public sealed class Screen
	{
	}

	/// <summary>
	/// Two panels side by side or one above the other.
	/// </summary>
	public sealed class SplitContainer
	{
	}

	/// <summary>
	/// Controls placed in the cells of a grid.
	/// </summary>
	public sealed class GridLayout
	{
	}

	/// <summary>
	/// The cell of a grid layout a control is placed in.
	/// </summary>
	public sealed class GridAppearance
	{
	}

	/// <summary>
	/// A set of tabs.
	/// </summary>
	public sealed class TabLayout
	{
	}

	/// <summary>
	/// One tab of a tab layout.
	/// </summary>
	public sealed class Tab
	{
	}

	/// <summary>
	/// A block showing data; its content tells how (grid, details).
	/// </summary>
	public sealed class DataBlock
	{
		public DataBlockContent Content { get; set; }
	}
}
