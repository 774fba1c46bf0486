/*
 * Maps a ChartTypes value to an image name in the Charts group, so the base image converter shows
 * one icon per chart kind.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using static SolveLix.CodeCruiser.ViewModels.Contracts.ImageGroups;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.Windows.Contracts.Images;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[ValueConversion(typeof(ChartTypes), typeof(ImageSource))]
	public sealed class ImagesChartTypeToBitmapImageConverter : ImageNameToBitmapImageConverter
	{
		protected override string GetImageName(object value)
		{
			if (value == null)
				return null;

			// Unboxing throws InvalidCastException if the bound value is not a ChartTypes.
			var status = (ChartTypes)value;
			return Charts.GetFullName(GetImage(status));
		}

		private static string GetImage(ChartTypes status)
		{
			switch (status)
			{
				// None yields null, which is still passed to Charts.GetFullName; values outside
				// the listed cases throw rather than fall back.
				case ChartTypes.None:
					return null;

				case ChartTypes.LineChart:
					return "line-chart";
				case ChartTypes.AreaChart:
					return "area-chart";
				case ChartTypes.BarChart:
					return "bar-chart";
				case ChartTypes.PieChart:
					return "pie-chart";
				case ChartTypes.DoughnutChart:
					return "doughnut-chart";
				case ChartTypes.ProfitChart:
					return "profit-chart";
				    
				default:
					throw new ArgumentOutOfRangeException("status", status, null);
			}
		}
	}
}
