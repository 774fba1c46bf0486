namespace SolveLix.Windows.Controls.GridExtensions;

/// <summary>
/// The side whose row (Up, Down) or column (Left, Right) a <see cref="GridExpander"/> collapses:
/// Up and Left collapse the one before the splitter, Down and Right the one after it.
/// </summary>
public enum GridExpanderDirection
{
    Up,
    Down,
    Left,
    Right
}
