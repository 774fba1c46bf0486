/*
 * Turns a Dimension into a WPF GridLength by building the GridLength text form and parsing it with
 * GridLengthConverter. ConvertBack maps a GridLength back to a Dimension, so the two directions
 * together support two-way binding of grid row and column sizes.
 */
using System;
using System.Windows;
using System.Windows.Data;
using SolveLix.Common.Data;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.ScreenBlocks.Controls
{
    [ValueConversion(typeof(Dimension), typeof(GridLength))]
    class DimensionToGridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) { return null; }

            var dimension = (Dimension)value;

            // Builds the text form, for example AutoSize gives "Auto", Value 2 with Stretched
            // gives "2*" (star sizing), and Value 2 with any other unit gives "2" (pixels).
            string AsString(Dimension dim)
            {
                string s;
                if (dim.AutoSize)
                {
                    s = "Auto";
                }
                else
                {
                    s = dim.Value.ToString();
                    if (dim.Unit == DimensionUnit.Stretched) { s += "*"; }
                }

                return s;
            }

            var gridLengthString = AsString(dimension);

            return _converter.ConvertFrom(gridLengthString);
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed GridLength for this cast to succeed.
            var gridLength = (GridLength)value;

            if (!gridLength.IsAuto)
            {
                return new Dimension
                {
                    Value = gridLength.Value,
                    Unit = gridLength.IsAbsolute ? DimensionUnit.Static : DimensionUnit.Stretched
                };
            }
            else
            {
                // Auto maps to a Dimension with a null Value, and Unit is left at its default.
                return new Dimension { Value = null };
            }
            
        }

        /// <summary>
        /// One shared converter that can be used without creating a new instance.
        /// </summary>
        public static readonly IValueConverter Instance = new DimensionToGridLengthConverter();
        private readonly GridLengthConverter _converter = new GridLengthConverter();
    }
}
