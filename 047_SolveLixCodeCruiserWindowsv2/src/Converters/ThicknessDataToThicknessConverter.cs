/*
 * Converts between the data-layer ThicknessData and the WPF Thickness in both directions, using
 * the Utils extension methods.
 */
using System;
using System.Windows;
using System.Windows.Data;
using SolveLix.CodeCruiser.Windows.v2.Utils;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[ValueConversion(typeof(ThicknessData), typeof(Thickness))]
	internal class ThicknessDataToThicknessConverter : IValueConverter
	{
		/// <summary>
		/// Shared instance for use from code, so a new converter is not created each time.
		/// </summary>
		public static readonly IValueConverter Instance = new ThicknessDataToThicknessConverter();

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null maps to a zero Thickness, and null converts back to a new ThicknessData.
			return value != null ? ((ThicknessData)value).ToThickness() : new Thickness();
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value != null ? ((Thickness)value).ToThicknessData() : new ThicknessData();
		}
	}
}
