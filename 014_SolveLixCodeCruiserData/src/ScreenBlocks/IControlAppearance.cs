/*
 * Margin and padding of one label or control in a details field.
 */
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    public interface IControlAppearance
    {
        ThicknessData Margin { get; }

        ThicknessData Padding { get; }
    }
}
