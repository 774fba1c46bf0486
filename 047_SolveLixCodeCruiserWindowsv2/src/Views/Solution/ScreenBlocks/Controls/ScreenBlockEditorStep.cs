/*
 * Two steps of the screen block editor, numbered from zero.
 */
namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.ScreenBlocks.Controls
{
    public enum ScreenBlockEditorStep
    {
        FirstStep = 0,
        SecondStep = 1
    }
}
