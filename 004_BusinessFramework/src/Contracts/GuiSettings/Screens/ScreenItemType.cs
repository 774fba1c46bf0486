/*
 * Kind of screen item, from a whole screen down to a data block; None is the zero default.
 */
using BusinessFramework.Contracts.Serialization;
using System.Text.Json.Serialization;

namespace BusinessFramework.Contracts.GuiSettings.Screens
{
	[JsonGuiSettingsEnumTypeConverter]
	public enum ScreenItemType
	{
		None,
		Screen,
		GridLayout,
		TabLayout,
		Tab,
		DataBlock,
		SplitContainer
	}
}
