/*
 * Dims items marked as cut: true becomes opacity 0.3, while false, null or a non-bool value
 * becomes full opacity 1.0. Converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[ValueConversion(typeof(bool), typeof(double))]
	internal class IsCuttedToOpacityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return (value as bool?).GetValueOrDefault() ? 0.3 : 1.0;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new System.NotSupportedException();
		}
	}
}
