using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolveLix.Windows.Controls.GridExtensions;

/// <summary>
/// A grid splitter that collapses the row or column on its <see cref="Direction"/> side and
/// restores it. A double click toggles it and raises <see cref="Toggled"/>.
/// </summary>
public class GridExpander : GridSplitter
{
    public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register(
        nameof(Direction), typeof(GridExpanderDirection), typeof(GridExpander), new PropertyMetadata(GridExpanderDirection.Up));

    public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register(
        nameof(IsCollapsed), typeof(bool), typeof(GridExpander), new PropertyMetadata(false, (d, _) => ((GridExpander)d).ApplyCollapsed()));

    private DefinitionBase _collapsed;
    private GridLength _restoreLength;

    public event EventHandler Toggled;

    public GridExpanderDirection Direction
    {
        get => (GridExpanderDirection)GetValue(DirectionProperty);
        set => SetValue(DirectionProperty, value);
    }

    public bool IsCollapsed
    {
        get => (bool)GetValue(IsCollapsedProperty);
        set => SetValue(IsCollapsedProperty, value);
    }

    protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
    {
        base.OnMouseDoubleClick(e);
        IsCollapsed = !IsCollapsed;
        Toggled?.Invoke(this, EventArgs.Empty);
    }

    private void ApplyCollapsed()
    {
        // The earlier collapsed definition is restored first, so a change of Direction between
        // two toggles never leaves a definition at zero.
        if (_collapsed != null)
        {
            SetLength(_collapsed, _restoreLength);
            _collapsed = null;
        }

        if (!IsCollapsed || Parent is not Grid grid)
        {
            return;
        }

        // A splitter stretched across the grid resizes rows, otherwise columns.
        var rows = HorizontalAlignment == HorizontalAlignment.Stretch;
        var before = Direction is GridExpanderDirection.Up or GridExpanderDirection.Left;
        var index = (rows ? Grid.GetRow(this) : Grid.GetColumn(this)) + (before ? -1 : 1);
        var count = rows ? grid.RowDefinitions.Count : grid.ColumnDefinitions.Count;
        if (index < 0 || index >= count)
        {
            return;
        }

        _collapsed = rows ? grid.RowDefinitions[index] : grid.ColumnDefinitions[index];
        _restoreLength = _collapsed is RowDefinition row ? row.Height : ((ColumnDefinition)_collapsed).Width;
        SetLength(_collapsed, new GridLength(0));
    }

    private static void SetLength(DefinitionBase definition, GridLength length)
    {
        if (definition is RowDefinition row)
        {
            row.Height = length;
        }
        else
        {
            ((ColumnDefinition)definition).Width = length;
        }
    }
}
