/*
 * Lists six docking positions, with None first and so the default value.
 */
namespace SolveLix.Data.Contracts;

public enum DockingData
{
    None,
    Left,
    Top,
    Right,
    Bottom,
    Fill,
}
