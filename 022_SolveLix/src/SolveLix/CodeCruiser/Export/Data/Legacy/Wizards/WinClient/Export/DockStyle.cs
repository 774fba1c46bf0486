/*
 * Docking positions with fixed numeric values, from None at zero up to Fill.
 */
namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export {
    public enum DockStyle {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4,
        Fill = 5
    }
}
