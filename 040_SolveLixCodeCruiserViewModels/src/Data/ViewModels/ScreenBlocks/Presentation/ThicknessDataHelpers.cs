/*
 * Converts between the data layer's ThicknessData and WPF Thickness, copying left, top, right and
 * bottom in the same order both ways. The converter class uses those extension methods so that
 * ThicknessData values can be bound to WPF margin and padding properties.
 */
using System;
using SolveLix.Data.Contracts;
using System.Windows;
using System.Windows.Data;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks.Presentation
{
    internal static class ThicknessDataExtensions
    {
        public static Thickness ToThickness(this ThicknessData value)
        {
            return new Thickness(value.Left, value.Top, value.Right, value.Bottom);
        }

        public static ThicknessData ToThicknessData(this Thickness value)
        {
            return new ThicknessData(value.Left, value.Top, value.Right, value.Bottom);
        }
    }

    [ValueConversion(typeof(ThicknessData), typeof(Thickness))]
    internal class ThicknessDataToThicknessConverter : IValueConverter
    {
        /// <summary>
        /// The converter keeps no state, so one shared instance serves every binding.
        /// </summary>
        public static readonly IValueConverter Instance = new ThicknessDataToThicknessConverter();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value gives a default Thickness, whose four sides are zero. A non-null value
            // of any other type fails the cast and throws.
            return ((ThicknessData?)value)?.ToThickness() ?? new Thickness();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The reverse direction works the same way: a null value gives a default
            // ThicknessData.
            return ((Thickness?)value)?.ToThicknessData() ?? new ThicknessData();
        }
    }
}
