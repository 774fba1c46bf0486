/*
 * Observable item placed in a grid by row, column and their spans, with a selection flag, a Guid
 * group and appearance settings. CreateControl builds its control and may return null.
 */
using System;
using System.ComponentModel;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.ViewModels.Controls
{
    public interface IGridControl : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <returns>Returns the instance of the control.</returns>
        object? CreateControl();

        int Column { get; set; }

        int ColumnSpan { get; set; }

        int Row { get; set; }
        
        int RowSpan { get; set; }
        
        bool IsSelected { get; set; }
        
        Guid Group { get; set; }
        
        GridAppearanceProperties Appearance { get; set; }
    }
}
