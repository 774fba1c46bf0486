/*
 * Wraps a bound string in a new AvalonEdit TextDocument on every conversion. Null, empty or
 * non-string values give null, and ConvertBack throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using ICSharpCode.AvalonEdit.Document;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[ValueConversionAttribute(typeof(string), typeof(TextDocument))]
	internal class StringToAvalonDocumentConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var str = value as string;

			if (!string.IsNullOrEmpty(str))
			{
				return new TextDocument(str);
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new System.NotSupportedException();
		}
	}
}
