using System;
using System.Globalization;
using System.Windows.Data;

namespace SolveLix.Windows.Converters;

/// <summary>
/// Negates a boolean in both directions; a value that is not a boolean passes through unchanged.
/// </summary>
[ValueConversion(typeof(bool), typeof(bool))]
public sealed class InverseBooleanConverter : IValueConverter
{
    public static readonly InverseBooleanConverter Instance = new InverseBooleanConverter();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is bool b ? !b : value;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Convert(value, targetType, parameter, culture);
}
