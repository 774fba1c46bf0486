using System;
using System.Globalization;
using System.Windows.Data;
using SolveLix.Common.Data;
using Telerik.Windows.Controls;

namespace SolveLix.Windows.Converters;

/// <summary>
/// Converts a column's <see cref="Sorting"/> to the grid's <see cref="SortingState"/> and back.
/// </summary>
[ValueConversion(typeof(Sorting), typeof(SortingState))]
public sealed class SortingToSortingStateConverter : IValueConverter
{
    /// <summary>
    /// Shared instance; the converter holds no state.
    /// </summary>
    public static readonly SortingToSortingStateConverter Instance = new SortingToSortingStateConverter();

    /// <summary>
    /// Any other value, null included, becomes None, so the grid always gets a valid state.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value switch
    {
        Sorting.Ascending => SortingState.Ascending,
        Sorting.Descending => SortingState.Descending,
        _ => SortingState.None
    };

    /// <summary>
    /// Any other value, null included, becomes Sorting.None.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value switch
    {
        SortingState.Ascending => Sorting.Ascending,
        SortingState.Descending => Sorting.Descending,
        _ => Sorting.None
    };
}
