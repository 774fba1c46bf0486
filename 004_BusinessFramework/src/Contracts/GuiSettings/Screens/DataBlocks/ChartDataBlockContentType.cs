/*
 * Chart kinds a chart data block can draw; None is the zero default.
 */
using BusinessFramework.Contracts.Serialization;
using System.Text.Json.Serialization;

namespace BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks
{
	[JsonGuiSettingsEnumTypeConverter]
	public enum ChartDataBlockContentType
	{
		None,
		Line,
		Area,
		Bar,
		Pie,
		Doughnut,
		Profit
	}
}
