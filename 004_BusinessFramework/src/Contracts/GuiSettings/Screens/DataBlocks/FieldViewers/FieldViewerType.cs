/*
 * Viewer kind for a data block field; None is the zero default, written by name.
 */
using BusinessFramework.Contracts.Serialization;
using System.Text.Json.Serialization;

namespace BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks.FieldViewers
{
	[JsonGuiSettingsEnumTypeConverter]
	public enum FieldViewerType
	{
		None,
		DateTimeViewer,
		NumberViewer,
		CustomViewer
	}
}
