using System.Windows;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Windows.v2.Utils
{
    /// <summary>
    /// Converts between the WPF Thickness and ThicknessData.
    /// </summary>
    public static class ThicknessDataExtensions
    {
        /// <summary>
        /// To the thickness.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static Thickness ToThickness(this ThicknessData value)
        {
            // Copies the sides in Left, Top, Right, Bottom order.
            return new Thickness(value.Left, value.Top, value.Right, value.Bottom);
        }
        
        /// <summary>
        /// To the thickness data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static ThicknessData ToThicknessData(this Thickness value)
        {
            // Same order as ToThickness, so converting both ways keeps each side in place.
            return new ThicknessData(value.Left, value.Top, value.Right, value.Bottom);
        }
    }
}
