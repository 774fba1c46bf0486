/*
 * Flags for stretching a wizard editor; All is 3, the union of width 1 and height 2.
 */
using BusinessFramework.Contracts.Serialization;
using System.Text.Json.Serialization;

namespace BusinessFramework.Contracts.GuiSettings.Wizards.Editors
{
	[System.Flags]
    [JsonGuiSettingsEnumTypeConverter]
	public enum Stretching
	{
		None = 0,
		ByWidth = 1,
		ByHeight = 2,
		All = ByWidth | ByHeight
	}
}
