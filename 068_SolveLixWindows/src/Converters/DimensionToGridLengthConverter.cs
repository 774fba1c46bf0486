using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SolveLix.Common.Data;

namespace SolveLix.Windows.Converters;

/// <summary>
/// Converts a <see cref="Dimension"/> to a <see cref="GridLength"/>: no value gives Auto, a
/// Percent unit a star share and an Absolute unit pixels; back the same way.
/// </summary>
[ValueConversion(typeof(Dimension), typeof(GridLength))]
public sealed class DimensionToGridLengthConverter : IValueConverter
{
    public static readonly DimensionToGridLengthConverter Instance = new DimensionToGridLengthConverter();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not Dimension dimension || dimension.AutoSize)
        {
            return GridLength.Auto;
        }

        return new GridLength(dimension.Value.Value, dimension.Unit == DimensionUnit.Percent ? GridUnitType.Star : GridUnitType.Pixel);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var length = (GridLength)value;
        return length.IsAuto
            ? new Dimension()
            : new Dimension { Value = length.Value, Unit = length.IsAbsolute ? DimensionUnit.Absolute : DimensionUnit.Percent };
    }
}
