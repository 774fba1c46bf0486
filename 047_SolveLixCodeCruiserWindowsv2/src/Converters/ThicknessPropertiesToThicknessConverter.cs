/*
 * Converts a ThicknessProperties view model to a WPF Thickness through its ThicknessData.
 * Converting back wraps the converted ThicknessData in a new ThicknessProperties.
 */
using System;
using System.Windows;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.Windows.v2.Utils;
using IValueConverter = System.Windows.Data.IValueConverter;
using ValueConversion = System.Windows.Data.ValueConversionAttribute;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[ValueConversion(typeof(ThicknessProperties), typeof(Thickness))]
	internal class ThicknessPropertiesToThicknessConverter : IValueConverter
	{
		public static readonly IValueConverter Instance = new ThicknessPropertiesToThicknessConverter();

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value != null ? ((ThicknessProperties)value).Thickness.ToThickness() : new Thickness();
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null converts back to null, while a null source converts forward to a zero
			// Thickness. The object returned here is always a new instance, not the original one.
			return value != null ? new ThicknessProperties { Thickness = ((Thickness)value).ToThicknessData() } : null;
		}
	}
}
